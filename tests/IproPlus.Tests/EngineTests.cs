/*
 * Checks the engine's Links against the interfaces in the library's own assembly. It also checks
 * that an ImageInfo can be made and disposed in a fresh application domain before any Engine
 * exists there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galtarix.OmniPageCSDK.IproPlus;
using Xunit;

namespace IproPlus.Tests
{
	public class EngineTests
	{
		[Fact]
		public void LinksNameInterfacesOfTheLibrary()
		{
			using (new IproPlusContext())
			using (var engine = new Engine())
			{
				engine.GetLinks(out Links links);
				Assert.True(links.Count > 0);
				// Interfaces are keyed by GUID, so each link's IID must name one of them, and the
				// IID of IDocument must be among the links.
				var interfaces = typeof(Engine).Assembly.GetTypes().Where(t => t.IsInterface).ToDictionary(t => t.GUID);
				var iids = new List<Guid>();
				foreach (Link link in links)
				{
					iids.Add(new Guid(link.IID));
					Assert.True(interfaces.ContainsKey(iids.Last()), link.Name + " has the IID " + link.IID);
				}
				Assert.Contains(typeof(IDocument).GUID, iids);
			}
		}

		/// <summary>In a domain of its own, where no engine has loaded the engine's assembly.</summary>
		[Fact]
		public void ImageInfoIsCreatedBeforeAnyEngine()
		{
			AppDomain fresh = AppDomain.CreateDomain("fresh", null, AppDomain.CurrentDomain.SetupInformation);
			try
			{
				fresh.DoCallBack(NewImageInfo);
			}
			finally
			{
				AppDomain.Unload(fresh);
			}
		}

		static void NewImageInfo() => new ImageInfo().Dispose();
	}
}
