// The engine's stand-in: a page's last classification by a document classifier project.
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	public partial class Page
	{
		/// <summary>The result, project name and confidence of the page's last ClassifyPage.</summary>
		internal DOCCLASSIFICATIONINFO[] classificationInfo;
		internal string classificationProject;
		internal int classificationConfidence;

		/// <summary>
		/// Every class of the last classification with its confidence, best first; empty before one.
		/// </summary>
		public DOCCLASSIFICATIONINFO[] ClassificationInfo => (DOCCLASSIFICATIONINFO[]) (classificationInfo ?? new DOCCLASSIFICATIONINFO[0]).Clone();

		/// <summary>
		/// The name of the project that last classified the page ("" when none), the confidence of
		/// its best class and the number of classes it ranked.
		/// </summary>
		public string GetClassificationProject(out int Confidence, out int ClassCount)
		{
			Confidence = classificationConfidence;
			ClassCount = classificationInfo?.Length ?? 0;
			return classificationProject ?? "";
		}
	}
}
