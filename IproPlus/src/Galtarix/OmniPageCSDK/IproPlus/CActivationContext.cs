using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK
{
	/// <summary>
	/// The scope in which the engine's classes are activated. CoCreateInstance creates a class by
	/// its CLSID: through COM where the runtime has it, otherwise the class that carries that GUID,
	/// loaded or, as Mono finds a class by its ProgID, in an assembly of the program's or this
	/// library's folder.
	/// </summary>
	internal class CActivationContext : IDisposable
	{
		const int E_NOINTERFACE = unchecked((int)0x80004002);
		const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

		[DllImport("ole32.dll", EntryPoint = "CoCreateInstance")]
		static extern int OleCoCreateInstance(ref Guid rclsid, [MarshalAs(UnmanagedType.IUnknown)] object pUnkOuter, uint dwClsContext, ref Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object ppv);

		internal static int CoCreateInstance(ref Guid clsid, object outer, uint clsctx, ref Guid iid, out object ppv)
		{
			if (Environment.OSVersion.Platform == PlatformID.Win32NT)
				return OleCoCreateInstance(ref clsid, outer, clsctx, ref iid, out ppv);
			ppv = null;
			var files = new[] { AppDomain.CurrentDomain.BaseDirectory, Path.GetDirectoryName(typeof(CActivationContext).Assembly.Location) }
				.SelectMany(d => Directory.GetFiles(d, "*.dll").Concat(Directory.GetFiles(d, "*.exe")));
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies().Concat(files.Select(Load)).Where(a => a != null))
			{
				Type[] types;
				try { types = a.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
				{
					if (t == null || !t.IsClass || t.IsAbstract || t.GUID != clsid || !t.IsDefined(typeof(GuidAttribute), false))
						continue;
					object o = Activator.CreateInstance(t);
					Guid wanted = iid;
					if (Array.Exists(t.GetInterfaces(), i => i.GUID == wanted))
					{
						ppv = o;
						return 0;
					}
					return E_NOINTERFACE;
				}
			}
			return REGDB_E_CLASSNOTREG;
		}

		static Assembly Load(string file)
		{
			try { return Assembly.LoadFrom(file); }
			catch (Exception) { return null; }
		}

		public void Dispose()
		{
		}
	}
}
