// The engine's stand-in: a document classifier project (a nearest-centroid text classifier), kept as XML.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml.Linq;
using Galtarix.OmniPageCSDK.IproPlus;

namespace IproPlusEngine
{
	/// <summary>
	/// A project: classes of training documents. Training turns each document into a unit vector
	/// (word n-gram frequencies without stop words, meta words for numbers, dates…; the thumbnail's
	/// grey levels for the layout classifier) and each class into the sum of its documents' vectors;
	/// a classified text goes to the class of highest cosine similarity, confidence = 100 × cosine.
	/// </summary>
	public class DocumentClassifierProject : ItemList<IDocumentClassifierClass>, IDocumentClassifierProject
	{
		readonly Engine engine;
		readonly IntPtr uniqueID;
		internal DocumentClassifierProjects owner;
		readonly ISettingManager settingManager;
		readonly DocumentClassifierClass alien;
		string name;
		bool editable, dirty, cache = true;
		int threshold = 50;
		DOCCLASSIFIER classifier = DOCCLASSIFIER.DCCLFR_TEXT;
		DCProjectType type;
		string[] warnings = new string[0];
		readonly Dictionary<LANGUAGES, DCMETAWORD[]> metaWords = new Dictionary<LANGUAGES, DCMETAWORD[]>();
		readonly Dictionary<LANGUAGES, string[]> stopWords = new Dictionary<LANGUAGES, string[]>();
		/// <summary>The trained classes and their centroids; null until trained, and after a change.</summary>
		volatile List<Centroid> model;
		Task trainTask, classifyTask;
		volatile bool cancel;
		volatile Outcome lastResult;

		sealed class Centroid
		{
			public DocumentClassifierClass Class;
			public Dictionary<string, double> Vector;
		}

		sealed class Outcome
		{
			public DocumentClassifierClass Class;
			public int Confidence;
			public DOCCLASSIFICATIONINFO[] Info;
			public bool Confident;
		}

		internal DocumentClassifierProject(Engine engine, DocumentClassifierProjects owner, string name, ISettingManager settingManager, bool editable)
		{
			this.engine = engine;
			this.owner = owner;
			this.name = name ?? "";
			this.settingManager = settingManager;
			this.editable = editable;
			uniqueID = new IntPtr(engine.NewUniqueID());
			alien = new DocumentClassifierClass(engine, this, "Alien");
		}

		public IEngine Engine => engine;
		public IntPtr UniqueID => uniqueID;
		public bool Editable => editable;
		public bool Dirty => dirty;
		public bool Trained => model != null;
		public string[] Warnings => (string[]) warnings.Clone();
		public ISettingManager SettingManager => settingManager;

		/// <summary>
		/// The class of the documents that belong to no class; it is trained like the others but
		/// is not in the list of classes.
		/// </summary>
		public IDocumentClassifierClass AlienClass => alien;

		/// <summary>
		/// Checks that the project may change; a change to what training uses untrains it.
		/// </summary>
		internal void Edit(bool untrain)
		{
			if (!editable)
				throw new InvalidOperationException("The document classifier project is read-only.");
			dirty = true;
			if (untrain)
				model = null;
		}

		public string Name
		{
			get => name;
			set
			{
				Edit(false);
				if (name == (value ?? ""))
					return;
				name = value ?? "";
				owner?.NameChanged(this);
			}
		}

		public int ConfidenceThreshold
		{
			get => threshold;
			set
			{
				if (value < 0 || value > 100)
					throw new ArgumentOutOfRangeException(nameof(value), value, "The confidence threshold is 0 to 100.");
				Edit(false);
				threshold = value;
			}
		}

		public DOCCLASSIFIER Classifier
		{
			get => classifier;
			set
			{
				Edit(true);
				classifier = value;
			}
		}

		public DCProjectType Type
		{
			get => type;
			set
			{
				Edit(false);
				type = value;
			}
		}

		/// <summary>
		/// Whether documents keep their text (and recognition) between trainings.
		/// </summary>
		public bool Cache
		{
			set
			{
				cache = value;
				if (!cache)
					ClearCache();
			}
		}

		public void ClearCache()
		{
			foreach (DocumentClassifierDocument d in items.Cast<DocumentClassifierClass>().Append(alien).SelectMany(c => c.Documents))
				d.ClearCache();
		}

		public IDocumentClassifierClass this[object NameOrIndex]
		{
			get
			{
				if (NameOrIndex is string s)
					return ClassByName(s) ?? throw new ArgumentException("The project has no class named '" + s + "'.");
				return items[Position(NameOrIndex)];
			}
		}

		internal DocumentClassifierClass ClassByName(string s)
		{
			return (DocumentClassifierClass) items.FirstOrDefault(c => string.Equals(c.Name, s, StringComparison.OrdinalIgnoreCase));
		}

		public IDocumentClassifierClass Add(string Name)
		{
			Edit(true);
			if (ClassByName(Name) != null)
				throw new ArgumentException("The project already has a class named '" + Name + "'.");
			var c = new DocumentClassifierClass(engine, this, Name);
			items.Add(c);
			Fire<IDocumentClassifierProjectEvents>(s => s.FireClassAdded(c, c.UniqueID));
			return c;
		}

		/// <summary>
		/// Removes the class given by index, name or object.
		/// </summary>
		public void Remove(object IndexOrClass)
		{
			Edit(true);
			var c = (DocumentClassifierClass) this[IndexOrClass is DocumentClassifierClass ? Position(IndexOrClass) : IndexOrClass];
			items.Remove(c);
			c.project = null;
			Fire<IDocumentClassifierProjectEvents>(s => s.FireClassRemoved(c, c.UniqueID));
		}

		public IDocumentClassifierClass ItemByUniqueID(IntPtr ID)
		{
			return items.FirstOrDefault(c => c.UniqueID == ID) ?? (alien.UniqueID == ID ? alien : throw new ArgumentException("No class of the project has the unique ID " + ID + "."));
		}

		internal void ClassNameChanged(DocumentClassifierClass c) => Fire<IDocumentClassifierProjectEvents>(s => s.FireClassNameChanged(c, c.UniqueID, c.Name));

		// Meta words and stop words

		/// <summary>The tokens that each kind of meta word stands for, tried in this order.</summary>
		static readonly KeyValuePair<DCMETAWORD, Regex>[] MetaPatterns =
		{
			new KeyValuePair<DCMETAWORD, Regex>(DCMETAWORD.DCMW_EMAIL, new Regex(@"^[^@\s]+@[^@\s]+\.\w+$")),
			new KeyValuePair<DCMETAWORD, Regex>(DCMETAWORD.DCMW_URL, new Regex(@"^(https?://|www\.)\S+$")),
			new KeyValuePair<DCMETAWORD, Regex>(DCMETAWORD.DCMW_DATE, new Regex(@"^\d{1,4}[./-]\d{1,2}[./-]\d{1,4}$")),
			new KeyValuePair<DCMETAWORD, Regex>(DCMETAWORD.DCMW_CURRENCY, new Regex(@"^([$€£¥]\d[\d.,]*|\d[\d.,]*[$€£¥])$")),
			new KeyValuePair<DCMETAWORD, Regex>(DCMETAWORD.DCMW_NUMBER, new Regex(@"^[+-]?\d+([.,]\d+)*%?$")),
		};

		static readonly Dictionary<string, string> DefaultStopWords = new Dictionary<string, string>
		{
			{ "LANG_ENG", "a an and are as at be but by for from has have he her his i in is it its not of on or she that the their them there they this to was we were which will with you your" },
			{ "LANG_GER", "aber als am an auch auf aus bei das dass dem den der des die du ein eine einem einen einer er es für hat ich ihr im in ist mit nicht noch oder sich sie sind und von war was wir zu zum zur" },
			{ "LANG_FRE", "au aux avec ce ces dans de des du elle en est et il ils je la le les leur lui mais ne nous on ou par pas pour qu que qui sa se son sur un une vous" },
			{ "LANG_SPA", "a al como con de del el en es esta este la las le lo los más no o para pero por que se su sus un una y ya" },
		};

		public DCMETAWORD[] GetDefaultMetaWords(LANGUAGES Language) => Enum.GetValues(typeof(DCMETAWORD)).Cast<DCMETAWORD>().ToArray();

		public DCMETAWORD[] GetMetaWords(LANGUAGES Language) => (DCMETAWORD[]) (metaWords.TryGetValue(Language, out DCMETAWORD[] m) ? m : GetDefaultMetaWords(Language)).Clone();

		/// <summary>
		/// The kinds of tokens that texts of the language count as one meta word each.
		/// </summary>
		public void SetMetaWords(LANGUAGES Language, DCMETAWORD[] MetaWords)
		{
			Edit(true);
			metaWords[Language] = (MetaWords ?? new DCMETAWORD[0]).Distinct().ToArray();
		}

		public string[] GetDefaultStopWords(LANGUAGES Language)
		{
			return DefaultStopWords.TryGetValue(Language.ToString(), out string s) ? s.Split(' ') : new string[0];
		}

		public string[] GetStopWords(LANGUAGES Language) => (string[]) (stopWords.TryGetValue(Language, out string[] s) ? s : GetDefaultStopWords(Language)).Clone();

		/// <summary>
		/// The words that texts of the language leave out of their vectors.
		/// </summary>
		public void SetStopWords(LANGUAGES Language, string[] StopWords)
		{
			Edit(true);
			stopWords[Language] = (StopWords ?? new string[0]).Where(w => !string.IsNullOrWhiteSpace(w)).Select(w => w.Trim().ToLowerInvariant()).Distinct().ToArray();
		}

		/// <summary>
		/// The language of a text: the one whose stop words it uses most (English when none).
		/// </summary>
		LANGUAGES LanguageOf(List<string> tokens)
		{
			IEnumerable<LANGUAGES> known = DefaultStopWords.Keys.Select(k => Enum.TryParse(k, out LANGUAGES l) ? (LANGUAGES?) l : null).Where(l => l.HasValue).Select(l => l.Value);
			LANGUAGES best = Enum.TryParse("LANG_ENG", out LANGUAGES eng) ? eng : default(LANGUAGES);
			int bestCount = 0;
			foreach (LANGUAGES l in known.Concat(stopWords.Keys).Distinct())
			{
				var set = new HashSet<string>(GetStopWords(l));
				int n = tokens.Count(set.Contains);
				if (n > bestCount)
				{
					best = l;
					bestCount = n;
				}
			}
			return best;
		}

		// Features

		static readonly char[] Punctuation = ".,;:!?()[]{}\"'«»„“”‘’<>*".ToCharArray();

		/// <summary>
		/// The document's unit feature vector for the class: the text part (n-gram frequencies) and,
		/// for the layout classifiers, the thumbnail part (keys " px0"…, which no word can be), each
		/// of equal weight.
		/// </summary>
		Dictionary<string, double> Features(ClassifierSample s, DocumentClassifierClass c)
		{
			var parts = new List<Dictionary<string, double>>();
			if (classifier != DOCCLASSIFIER.DCCLFR_LAYOUT)
			{
				List<string> tokens = Regex.Split(s.Text.ToLowerInvariant(), @"\s+").Select(t => t.Trim(Punctuation)).Where(t => t.Length > 0).ToList();
				LANGUAGES language = LanguageOf(tokens);
				var metas = GetMetaWords(language);
				var stops = new HashSet<string>(GetStopWords(language));
				var words = new List<string>();
				foreach (string t in tokens)
				{
					DCMETAWORD[] kind = MetaPatterns.Where(m => metas.Contains(m.Key) && m.Value.IsMatch(t)).Select(m => m.Key).Take(1).ToArray();
					if (kind.Length > 0)
						words.Add("#" + kind[0].ToString().Substring(5).ToLowerInvariant() + "#");
					else if (!stops.Contains(t) && t.Any(char.IsLetterOrDigit))
						words.Add(t);
				}
				var text = new Dictionary<string, double>();
				foreach (DCNGRAM g in c.GetNGrams(language))
				{
					int n = (int) g + 1;
					for (int i = 0; i + n <= words.Count; i++)
					{
						string key = string.Join(" ", words.Skip(i).Take(n));
						text[key] = (text.TryGetValue(key, out double v) ? v : 0) + 1;
					}
				}
				if (text.Count > 0)
					parts.Add(text);
			}
			if (classifier != DOCCLASSIFIER.DCCLFR_TEXT && s.Thumb != null)
			{
				double mean = s.Thumb.Average(b => (double) b);
				parts.Add(Enumerable.Range(0, s.Thumb.Length).ToDictionary(i => " px" + i, i => s.Thumb[i] - mean));
			}
			var features = new Dictionary<string, double>();
			foreach (Dictionary<string, double> part in parts)
			{
				double norm = Math.Sqrt(part.Values.Sum(v => v * v)) * Math.Sqrt(parts.Count);
				if (norm > 0)
					foreach (var kv in part)
						features[kv.Key] = kv.Value / norm;
			}
			return features;
		}

		static double Cosine(Dictionary<string, double> a, Dictionary<string, double> b)
		{
			double ab = a.Sum(kv => b.TryGetValue(kv.Key, out double v) ? kv.Value * v : 0);
			double aa = a.Values.Sum(v => v * v), bb = b.Values.Sum(v => v * v);
			return aa == 0 || bb == 0 ? 0 : ab / Math.Sqrt(aa * bb);
		}

		// Training

		IEnumerable<DocumentClassifierClass> ClassesToTrain => items.Cast<DocumentClassifierClass>().Append(alien).Where(c => !c.Hidden);

		/// <summary>
		/// The problems that keep classes from training.
		/// </summary>
		public string[] Check()
		{
			var w = new List<string>();
			foreach (DocumentClassifierClass c in items.Cast<DocumentClassifierClass>().Where(c => !c.Hidden))
			{
				if (!c.Documents.Any(d => !d.Hidden))
					w.Add("The class '" + c.Name + "' has no documents to train with.");
				foreach (DocumentClassifierDocument d in c.Documents.Where(d => d.source == null && d.stored == null && !System.IO.File.Exists(d.path)))
					w.Add("The file '" + d.path + "' of the class '" + c.Name + "' does not exist.");
			}
			if (ClassesToTrain.Count(c => c.Documents.Any(d => !d.Hidden)) < 2)
				w.Add("The project has fewer than two classes with documents.");
			warnings = w.ToArray();
			return Warnings;
		}

		/// <summary>
		/// Trains the project (in the background when Async; WaitForTrained waits for it). A project
		/// that no class could be trained for fails: Train throws, or ProjectTrained reports false.
		/// </summary>
		public void Train(bool Async)
		{
			WaitForTrained(-1);
			cancel = false;
			if (Async)
				trainTask = Task.Run(() => TrainNow());
			else if (!TrainNow())
				throw new InvalidOperationException("The project could not be trained: " + string.Join(" ", warnings));
		}

		bool TrainNow()
		{
			model = null;
			var w = new List<string>(Check());
			var result = new List<Centroid>();
			List<DocumentClassifierClass> classes = ClassesToTrain.ToList();
			int total = classes.Sum(c => c.Documents.Count(d => !d.Hidden)), done = 0;
			foreach (DocumentClassifierClass c in classes)
			{
				var sum = new Dictionary<string, double>();
				foreach (DocumentClassifierDocument d in c.Documents.Where(d => !d.Hidden).ToList())
				{
					if (cancel)
					{
						warnings = w.Append("Training was cancelled.").ToArray();
						Fire<IDocumentClassifierProjectEvents>(s => s.FireProjectTrained(false));
						return false;
					}
					try
					{
						foreach (var kv in Features(d.GetSample(cache), c))
							sum[kv.Key] = (sum.TryGetValue(kv.Key, out double v) ? v : 0) + kv.Value;
					}
					catch (Exception e)
					{
						w.Add("A document of the class '" + c.Name + "' could not be read: " + e.Message);
					}
					done++;
					Fire<IDocumentClassifierProjectEvents>(s => s.FireProgress(done * 100 / total, 100, d.path, d.page));
				}
				if (sum.Count > 0)
					result.Add(new Centroid { Class = c, Vector = sum });
			}
			warnings = w.ToArray();
			bool success = result.Count > 0;
			if (success)
				model = result;
			Fire<IDocumentClassifierProjectEvents>(s => s.FireProjectTrained(success));
			return success;
		}

		/// <summary>
		/// Waits for a background training; true when the project is trained.
		/// </summary>
		public bool WaitForTrained(int Milliseconds)
		{
			Task t = trainTask;
			return (t == null || t.Wait(Milliseconds)) && Trained;
		}

		public void CancelAsynchronousCall() => cancel = true;

		// Classification

		Outcome Classify(ClassifierSample s)
		{
			List<Centroid> m = model ?? throw new InvalidOperationException("The project is not trained.");
			var ranked = m.Select(e => new DOCCLASSIFICATIONINFO
			{
				ClassName = e.Class.Name,
				ConfidenceLevel = (int) Math.Round(100 * Math.Max(0, Cosine(Features(s, e.Class), e.Vector))),
			}).Zip(m, (i, e) => new { Info = i, e.Class }).OrderByDescending(r => r.Info.ConfidenceLevel).ToList();
			return new Outcome
			{
				Class = ranked[0].Class,
				Confidence = ranked[0].Info.ConfidenceLevel,
				Info = ranked.Select(r => r.Info).ToArray(),
				Confident = ranked[0].Info.ConfidenceLevel >= threshold,
			};
		}

		/// <summary>
		/// Classifies the sample now, or in the background when Async (the outputs are then empty
		/// and WaitForClassification gives the result); ClassificationReady tells when it is done.
		/// </summary>
		void Run(Func<ClassifierSample> sample, Action<Outcome> done, out IDocumentClassifierClass PredictedClass, out int ConfidenceLevel, out DOCCLASSIFICATIONINFO[] Result, out bool Confident, bool Async)
		{
			if (model == null)
				throw new InvalidOperationException("The project is not trained.");
			Outcome r = null;
			if (Async)
			{
				WaitForClassification(out _, out _, out _, out _, -1);
				lastResult = null;
				classifyTask = Task.Run(() =>
				{
					Outcome a = null;
					try
					{
						a = Classify(sample());
						done?.Invoke(a);
					}
					catch (Exception)
					{
						a = null;
					}
					lastResult = a;
					Fire<IDocumentClassifierProjectEvents>(s => s.FireClassificationReady(a != null));
				});
			}
			else
			{
				r = Classify(sample());
				done?.Invoke(r);
				lastResult = r;
				Fire<IDocumentClassifierProjectEvents>(s => s.FireClassificationReady(true));
			}
			Out(r, out PredictedClass, out ConfidenceLevel, out Result, out Confident);
		}

		static void Out(Outcome r, out IDocumentClassifierClass PredictedClass, out int ConfidenceLevel, out DOCCLASSIFICATIONINFO[] Result, out bool Confident)
		{
			PredictedClass = r?.Class;
			ConfidenceLevel = r?.Confidence ?? 0;
			Result = r == null ? new DOCCLASSIFICATIONINFO[0] : (DOCCLASSIFICATIONINFO[]) r.Info.Clone();
			Confident = r?.Confident ?? false;
		}

		/// <summary>
		/// Classifies the page's text (recognizing it first if needed) and records the result on the page.
		/// </summary>
		public void ClassifyPage(IPage Page, out IDocumentClassifierClass PredictedClass, out int ConfidenceLevel, out DOCCLASSIFICATIONINFO[] Result, out bool Confident, bool Async)
		{
			var p = (Page) Page;
			Run(() => ClassifierSample.OfPage(p), r =>
			{
				p.classificationInfo = r.Info;
				p.classificationProject = name;
				p.classificationConfidence = r.Confidence;
			}, out PredictedClass, out ConfidenceLevel, out Result, out Confident, Async);
		}

		public void ClassifyText(string Text, out IDocumentClassifierClass PredictedClass, out int ConfidenceLevel, out DOCCLASSIFICATIONINFO[] Result, out bool Confident, bool Async)
		{
			Run(() => new ClassifierSample { Text = Text ?? "" }, null, out PredictedClass, out ConfidenceLevel, out Result, out Confident, Async);
		}

		/// <summary>
		/// Classifies a page (zero-based) of a file: a text file is read, an image file recognized.
		/// </summary>
		public void ClassifyFile(string File, int Page, out IDocumentClassifierClass PredictedClass, out int ConfidenceLevel, out DOCCLASSIFICATIONINFO[] Result, out bool Confident, bool Async)
		{
			Run(() => ClassifierSample.OfFile(engine, File, Page), null, out PredictedClass, out ConfidenceLevel, out Result, out Confident, Async);
		}

		public void ClassifyImage(IImageFile Image, int Page, out IDocumentClassifierClass PredictedClass, out int ConfidenceLevel, out DOCCLASSIFICATIONINFO[] Result, out bool Confident, bool Async)
		{
			System.Drawing.Bitmap b = ClassifierSample.BitmapOf(Image, Page);
			Run(() => ClassifierSample.OfPage(ClassifierSample.PageOf(engine, b)), null, out PredictedClass, out ConfidenceLevel, out Result, out Confident, Async);
		}

		/// <summary>
		/// Waits for a background classification; true with its result when one is done (the last
		/// classification's result when none runs).
		/// </summary>
		public bool WaitForClassification(out IDocumentClassifierClass PredictedClass, out int ConfidenceLevel, out DOCCLASSIFICATIONINFO[] Result, out bool Confident, int Milliseconds)
		{
			Task t = classifyTask;
			Outcome r = t == null || t.Wait(Milliseconds) ? lastResult : null;
			Out(r, out PredictedClass, out ConfidenceLevel, out Result, out Confident);
			return r != null;
		}

		// Decisions

		/// <summary>
		/// How a classification compares with the class the document belongs to (null or the alien
		/// class: to none). Treshold defaults to ConfidenceThreshold.
		/// </summary>
		public DCMatchDecision GetDecision(IDocumentClassifierClass PredictedClass, IDocumentClassifierClass TargetClass, int Confidence, object Treshold, object ProjectType)
		{
			return Decide(PredictedClass, TargetClass, Confidence, Arg.Given(Treshold) ? Convert.ToInt32(Treshold) : threshold);
		}

		public DCMatchDecision GetDecisionByName(string PredictedClass, string TargetClass, int Confidence, object Treshold, object ProjectType)
		{
			return GetDecision(Named(PredictedClass), Named(TargetClass), Confidence, Treshold, ProjectType);
		}

		IDocumentClassifierClass Named(string s)
		{
			if (string.IsNullOrEmpty(s))
				return null;
			return ClassByName(s) ?? (s == alien.Name ? alien : throw new ArgumentException("The project has no class named '" + s + "'."));
		}

		DCMatchDecision Decide(IDocumentClassifierClass predicted, IDocumentClassifierClass target, int confidence, int limit)
		{
			bool accepted = confidence >= limit && predicted != null && predicted != alien;
			if (target == null || target == alien)
				return accepted ? DCMatchDecision.DCMD_FALSEPOSITIVE : DCMatchDecision.DCMD_CORRECTREJECTION;
			if (!accepted)
				return DCMatchDecision.DCMD_FALSENEGATIVE;
			return predicted == target ? DCMatchDecision.DCMD_CORRECT : DCMatchDecision.DCMD_MISCLASSIFIED;
		}

		/// <summary>
		/// The threshold (0 to 100) of least cost when the training documents are classified, each
		/// misclassification, false negative and false positive costing the given weight.
		/// </summary>
		public int CalculateBestConfidence(double MisClassified, double FalseNegative, double FalsePositive)
		{
			if (model == null)
				throw new InvalidOperationException("The project is not trained.");
			var outcomes = ClassesToTrain.SelectMany(c => c.Documents.Where(d => !d.Hidden).Select(d => new { Target = c, Result = Classify(d.GetSample(cache)) })).ToList();
			return Enumerable.Range(0, 101).OrderBy(t => outcomes.Sum(o =>
			{
				switch (Decide(o.Result.Class, o.Target, o.Result.Confidence, t))
				{
					case DCMatchDecision.DCMD_MISCLASSIFIED: return MisClassified;
					case DCMatchDecision.DCMD_FALSENEGATIVE: return FalseNegative;
					case DCMatchDecision.DCMD_FALSEPOSITIVE: return FalsePositive;
					default: return 0;
				}
			})).First();
		}

		// Saving

		/// <summary>
		/// Writes the project as an XML file, or embeds it in the document under that name: the
		/// settings, the classes and their documents (with their text when known) and, when trained,
		/// the centroids.
		/// </summary>
		public void Save(string Project, IDocument EmbeddingDocument)
		{
			List<Centroid> m = model;
			var x = new XElement("DocumentClassifierProject",
				new XAttribute("Name", name), new XAttribute("ConfidenceThreshold", threshold),
				new XAttribute("Classifier", (int) classifier), new XAttribute("Type", (int) type),
				metaWords.Select(kv => new XElement("MetaWords", new XAttribute("Language", (int) kv.Key), string.Join(" ", kv.Value.Select(v => (int) v)))),
				stopWords.Select(kv => new XElement("StopWords", new XAttribute("Language", (int) kv.Key), string.Join(" ", kv.Value))),
				items.Cast<DocumentClassifierClass>().Append(alien).Select(c => new XElement("Class",
					new XAttribute("Name", c.Name), new XAttribute("Hidden", c.Hidden), new XAttribute("Alien", c == alien),
					c.ngrams.Select(kv => new XElement("NGrams", new XAttribute("Language", (int) kv.Key), string.Join(" ", kv.Value.Select(v => (int) v)))),
					AttributesXml(c.attributes),
					c.Documents.Select(d => DocumentXml(d)),
					m?.Where(e => e.Class == c).Select(e => new XElement("Centroid", e.Vector.Select(kv => new XElement("F", new XAttribute("Key", kv.Key), new XAttribute("Value", kv.Value))))))));
			if (EmbeddingDocument != null)
				((Document) EmbeddingDocument).embedded["project:" + Project] = x;
			else
				x.Save(Project);
			dirty = false;
		}

		static IEnumerable<XElement> AttributesXml(Dictionary<string, string> attributes)
		{
			return attributes.Select(kv => new XElement("Attribute", new XAttribute("Key", kv.Key), new XAttribute("Value", kv.Value)));
		}

		static XElement DocumentXml(DocumentClassifierDocument d)
		{
			bool stored = d.stored != null || (d.source != null && !ClassifierSample.IsImage(d.path));
			ClassifierSample s = d.stored ?? d.cached ?? (stored ? ClassifierSample.OfPage(d.source) : null);
			return new XElement("Document", new XAttribute("Path", d.path), new XAttribute("Page", d.page), new XAttribute("Hidden", d.Hidden),
				new XAttribute("Stored", stored),
				AttributesXml(d.attributes),
				s == null ? null : new XElement("Text", s.Text),
				s?.Thumb == null ? null : new XElement("Thumbnail", BitConverter.ToString(s.Thumb).Replace("-", "")));
		}

		internal static DocumentClassifierProject Load(Engine engine, DocumentClassifierProjects owner, string project, Document embedding, ISettingManager settingManager, bool editable)
		{
			XElement x;
			if (embedding != null)
			{
				if (!embedding.embedded.TryGetValue("project:" + project, out x))
					throw new ArgumentException("The document has no embedded classifier project '" + project + "'.");
			}
			else
				x = XElement.Load(project);
			var p = new DocumentClassifierProject(engine, owner, (string) x.Attribute("Name") ?? System.IO.Path.GetFileNameWithoutExtension(project), settingManager, true);
			p.threshold = (int) x.Attribute("ConfidenceThreshold");
			p.classifier = (DOCCLASSIFIER) (int) x.Attribute("Classifier");
			p.type = (DCProjectType) (int) x.Attribute("Type");
			foreach (XElement e in x.Elements("MetaWords"))
				p.metaWords[(LANGUAGES) (int) e.Attribute("Language")] = Numbers(e.Value).Select(v => (DCMETAWORD) v).ToArray();
			foreach (XElement e in x.Elements("StopWords"))
				p.stopWords[(LANGUAGES) (int) e.Attribute("Language")] = e.Value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			var model = new List<Centroid>();
			foreach (XElement ce in x.Elements("Class"))
			{
				DocumentClassifierClass c = (bool) ce.Attribute("Alien") ? p.alien : (DocumentClassifierClass) p.Add((string) ce.Attribute("Name"));
				c.Name = (string) ce.Attribute("Name");
				c.Hidden = (bool) ce.Attribute("Hidden");
				foreach (XElement e in ce.Elements("NGrams"))
					c.ngrams[(LANGUAGES) (int) e.Attribute("Language")] = Numbers(e.Value).Select(v => (DCNGRAM) v).ToArray();
				LoadAttributes(ce, c.attributes);
				foreach (XElement de in ce.Elements("Document"))
				{
					XElement text = de.Element("Text"), thumb = de.Element("Thumbnail");
					var sample = text == null ? null : new ClassifierSample { Text = text.Value, Thumb = thumb == null ? null : Hex(thumb.Value) };
					var d = new DocumentClassifierDocument(engine, (string) de.Attribute("Path"), (int) de.Attribute("Page"), null);
					if ((bool) de.Attribute("Stored"))
						d.stored = sample ?? new ClassifierSample();
					else
						d.cached = sample;
					d.Hidden = (bool) de.Attribute("Hidden");
					LoadAttributes(de, d.attributes);
					c.Take(d);
				}
				foreach (XElement e in ce.Elements("Centroid"))
					model.Add(new Centroid { Class = c, Vector = e.Elements("F").ToDictionary(f => (string) f.Attribute("Key"), f => (double) f.Attribute("Value")) });
			}
			p.editable = editable;
			p.dirty = false;
			p.model = model.Count > 0 ? model : null;
			return p;
		}

		static void LoadAttributes(XElement x, Dictionary<string, string> attributes)
		{
			attributes.Clear();
			foreach (XElement a in x.Elements("Attribute"))
				attributes[(string) a.Attribute("Key")] = (string) a.Attribute("Value");
		}

		static IEnumerable<int> Numbers(string s) => s.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(v => int.Parse(v, CultureInfo.InvariantCulture));

		static byte[] Hex(string hex) => Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray();
	}
}
