// The engine's stand-in: a page's languages and its named custom data.
using System.Collections.Generic;
using System.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	public partial class Page
	{
		internal readonly CustomData customData = new CustomData();

		/// <summary>
		/// The document's enabled languages whose alphabets hold every character of the page's
		/// recognized text (all enabled ones before recognition or when none holds them all).
		/// </summary>
		public LANGUAGES[] Language
		{
			get
			{
				var enabled = document != null ? document.EnabledLanguages() : new List<LanguageInfo> { LanguageInfo.Of(LANGUAGES.LANG_ENG) };
				string text = string.Concat((words ?? new List<Word>()).Select(w => w.Text));
				var fitting = enabled.Where(l => text.All(l.Supports)).ToList();
				return (fitting.Count > 0 ? fitting : enabled).Select(l => l.ID).ToArray();
			}
		}

		public void CDRemove(CD_TYPE Type, string Name) => customData.Remove(Type, Name);
		public int CDCount(CD_TYPE Type) => customData.Count(Type);
		public string CDName(CD_TYPE Type, int Index) => customData.Name(Type, Index);
		public void CDSetData(CD_TYPE Type, string Name, object Data) => customData.Set(Type, Name, Data);
		public object CDGetData(CD_TYPE Type, string Name) => customData.Get(Type, Name);
	}
}
