/*
 * Binds to a document classifier project through a dual COM interface. The project holds classes
 * indexed by a VARIANT name or index, word lists per language, and training and classification of
 * a page, text, file page or image page. Train and each Classify method take an Async flag;
 * WaitForTrained and WaitForClassification take a timeout in milliseconds and return a bool, and
 * CancelAsynchronousCall sits beside them.
 */
using System;
using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus;

[Guid("D8FCDA34-7A43-4ACE-AD0D-FFC54F6ECFCF")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComImport]
public interface IDocumentClassifierProject
{
    System.Collections.IEnumerator GetEnumerator();
    IDocumentClassifierClass this[object NameOrIndex] { get; }
    int Count { get; }
    IEngine Engine { get; }
    IntPtr UniqueID { get; }
    bool Editable { get; }
    bool Dirty { get; }
    string Name { get; set; }
    bool Trained { get; }
    string[] Warnings { get; }
    int ConfidenceThreshold { get; set; }
    ISettingManager SettingManager { get; }
    IDocumentClassifierClass AlienClass { get; }
    DOCCLASSIFIER Classifier { get; set; }
    /// <summary>
    /// Cache has a setter only, so its current value cannot be read through this interface.
    /// </summary>
    bool Cache { set; }
    DCProjectType Type { get; set; }
    DCMETAWORD[] GetMetaWords(LANGUAGES Language);
    void SetMetaWords(LANGUAGES Language, DCMETAWORD[] MetaWords);
    DCMETAWORD[] GetDefaultMetaWords(LANGUAGES Language);
    string[] GetStopWords(LANGUAGES Language);
    void SetStopWords(LANGUAGES Language, string[] StopWords);
    string[] GetDefaultStopWords(LANGUAGES Language);
    void Save(string Project, IDocument EmbeddingDocument);
    IDocumentClassifierClass Add(string Name);
    void Remove(object IndexOrClass);
    IDocumentClassifierClass ItemByUniqueID(IntPtr ID);
    string[] Check();
    /// <summary>
    /// Returns an int, the same type as ConfidenceThreshold and the Confidence argument of
    /// GetDecision.
    /// </summary>
    int CalculateBestConfidence(double MisClassified, double FalseNegative, double FalsePositive);
    void Train(bool Async);
    void CancelAsynchronousCall();
    bool WaitForTrained(int Milliseconds);
    void ClearCache();
    /// <summary>
    /// Treshold and ProjectType are VARIANTs, so the engine decides which kinds it accepts and what
    /// an absent value means.
    /// </summary>
    DCMatchDecision GetDecision(IDocumentClassifierClass PredictedClass, IDocumentClassifierClass TargetClass, int Confidence, object Treshold, object ProjectType);
    DCMatchDecision GetDecisionByName(string PredictedClass, string TargetClass, int Confidence, object Treshold, object ProjectType);
    void ClassifyPage(IPage Page, out IDocumentClassifierClass PredictedClass, out int ConfidenceLevel, out DOCCLASSIFICATIONINFO[] Result, out bool Confident, bool Async);
    void ClassifyText(string Text, out IDocumentClassifierClass PredictedClass, out int ConfidenceLevel, out DOCCLASSIFICATIONINFO[] Result, out bool Confident, bool Async);
    void ClassifyFile(string File, int Page, out IDocumentClassifierClass PredictedClass, out int ConfidenceLevel, out DOCCLASSIFICATIONINFO[] Result, out bool Confident, bool Async);
    void ClassifyImage(IImageFile Image, int Page, out IDocumentClassifierClass PredictedClass, out int ConfidenceLevel, out DOCCLASSIFICATIONINFO[] Result, out bool Confident, bool Async);
    /// <summary>
    /// Hands back the same four results, in the same order and types, as the out parameters of the
    /// Classify methods.
    /// </summary>
    bool WaitForClassification(out IDocumentClassifierClass PredictedClass, out int ConfidenceLevel, out DOCCLASSIFICATIONINFO[] Result, out bool Confident, int Milliseconds);
}
