/*
 * Wraps the engine's COM interfaces for links, form templates, form template libraries, template
 * matches and document classifier classes, projects and documents in managed wrapper classes, and
 * unwraps them again. Every InterfaceToClass builds a new wrapper on each call, so wrapping one
 * COM object twice gives two wrappers that are not reference-equal. Unwrappers hand back the
 * interface reference stored in the wrapper's pInterface field rather than a new object. The
 * enumerators keep the engine's IEnumerator and run each item read through Current into one
 * converter's ObjectToObject, so callers see wrappers instead of raw interfaces.
 */
using System;
using System.Collections;
using System.Security;
using Galtarix.OmniPageCSDK.IproPlus;

// Converters, unwrappers and enumerators of the link, form template and document classifier
// wrappers, in the pattern of PageAndWorkflowConverters.cs: InterfaceToClass wraps (null stays null),
// ClassToInterface unwraps, ObjectToObject converts a matching item and passes anything else
// (an index, a name) through.

internal class LinkWrapper
{
	/// <summary>
	/// The as cast yields null both for a null argument and for any object that does not implement
	/// ILink, so both pass through unchanged; an index of 3, for example, comes back as the same
	/// boxed 3.
	/// </summary>
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		ILink p = obj as ILink;
		return p != null ? InterfaceToClass(p) : obj;
	}

	[SecuritySafeCritical]
	public static Link InterfaceToClass(ILink pInterface)
	{
		// The wrapper holds the given interface reference; no lookup of an existing wrapper is
		// made.
		return pInterface != null ? new Link(pInterface) : null;
	}
}

internal class DocumentClassifierClassConverter
{
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		IDocumentClassifierClass p = obj as IDocumentClassifierClass;
		return p != null ? InterfaceToClass(p) : obj;
	}

	[SecuritySafeCritical]
	public static DocumentClassifierClass InterfaceToClass(IDocumentClassifierClass pInterface)
	{
		return pInterface != null ? new DocumentClassifierClass(pInterface) : null;
	}
}

internal class DocumentClassifierProjectConverter
{
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		IDocumentClassifierProject p = obj as IDocumentClassifierProject;
		return p != null ? InterfaceToClass(p) : obj;
	}

	[SecuritySafeCritical]
	public static DocumentClassifierProject InterfaceToClass(IDocumentClassifierProject pInterface)
	{
		return pInterface != null ? new DocumentClassifierProject(pInterface) : null;
	}
}

internal class DocumentClassifierDocumentConverter
{
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		IDocumentClassifierDocument p = obj as IDocumentClassifierDocument;
		return p != null ? InterfaceToClass(p) : obj;
	}

	[SecuritySafeCritical]
	public static DocumentClassifierDocument InterfaceToClass(IDocumentClassifierDocument pInterface)
	{
		return pInterface != null ? new DocumentClassifierDocument(pInterface) : null;
	}
}

internal class FormTemplateConverter
{
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		IFormTemplate p = obj as IFormTemplate;
		return p != null ? InterfaceToClass(p) : obj;
	}

	[SecuritySafeCritical]
	public static FormTemplate InterfaceToClass(IFormTemplate pInterface)
	{
		return pInterface != null ? new FormTemplate(pInterface) : null;
	}
}

internal class FormTemplateLibraryConverter
{
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		IFormTemplateLibrary p = obj as IFormTemplateLibrary;
		return p != null ? InterfaceToClass(p) : obj;
	}

	[SecuritySafeCritical]
	public static FormTemplateLibrary InterfaceToClass(IFormTemplateLibrary pInterface)
	{
		return pInterface != null ? new FormTemplateLibrary(pInterface) : null;
	}
}

internal class MatchingFormTemplateConverter
{
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		IMatchingFormTemplate p = obj as IMatchingFormTemplate;
		return p != null ? InterfaceToClass(p) : obj;
	}

	[SecuritySafeCritical]
	public static MatchingFormTemplate InterfaceToClass(IMatchingFormTemplate pInterface)
	{
		return pInterface != null ? new MatchingFormTemplate(pInterface) : null;
	}
}

/// <summary>
/// Only the wrapping direction exists here, so a match list can be wrapped but not passed through
/// ObjectToObject.
/// </summary>
internal class MatchingFormTemplatesConverter
{
	[SecuritySafeCritical]
	public static MatchingFormTemplates InterfaceToClass(IMatchingFormTemplates pInterface)
	{
		return pInterface != null ? new MatchingFormTemplates(pInterface) : null;
	}
}

internal class DocumentClassifierClassUnwrapper
{
	/// <summary>
	/// The reverse of the converters: a DocumentClassifierClass wrapper becomes its interface,
	/// while a name, an index or null is returned as it came in.
	/// </summary>
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		DocumentClassifierClass c = obj as DocumentClassifierClass;
		return c != null ? ClassToInterface(c) : obj;
	}

	/// <summary>
	/// Returns the reference the wrapper was built around, read from its pInterface field; a null
	/// wrapper gives null rather than throwing.
	/// </summary>
	[SecuritySafeCritical]
	public static IDocumentClassifierClass ClassToInterface(DocumentClassifierClass pClass)
	{
		return pClass != null ? pClass.pInterface : null;
	}
}

internal class FormTemplateUnwrapper
{
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		FormTemplate c = obj as FormTemplate;
		return c != null ? ClassToInterface(c) : obj;
	}

	[SecuritySafeCritical]
	public static IFormTemplate ClassToInterface(FormTemplate pClass)
	{
		return pClass != null ? pClass.pInterface : null;
	}
}

internal class FormTemplateLibraryUnwrapper
{
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		FormTemplateLibrary c = obj as FormTemplateLibrary;
		return c != null ? ClassToInterface(c) : obj;
	}

	[SecuritySafeCritical]
	public static IFormTemplateLibrary ClassToInterface(FormTemplateLibrary pClass)
	{
		return pClass != null ? pClass.pInterface : null;
	}
}

internal class DocumentClassifierDocumentUnwrapper
{
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		DocumentClassifierDocument c = obj as DocumentClassifierDocument;
		return c != null ? ClassToInterface(c) : obj;
	}

	[SecuritySafeCritical]
	public static IDocumentClassifierDocument ClassToInterface(DocumentClassifierDocument pClass)
	{
		return pClass != null ? pClass.pInterface : null;
	}
}

internal class DocumentClassifierProjectUnwrapper
{
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		DocumentClassifierProject c = obj as DocumentClassifierProject;
		return c != null ? ClassToInterface(c) : obj;
	}

	[SecuritySafeCritical]
	public static IDocumentClassifierProject ClassToInterface(DocumentClassifierProject pClass)
	{
		return pClass != null ? pClass.pInterface : null;
	}
}

/// <summary>
/// Reuses DocumentEnumerator's MoveNext, Reset and Dispose, with the item conversion handed in.
/// </summary>
internal class ConvertingEnumerator : DocumentEnumerator
{
	/// <summary>
	/// The same enumerator object that is handed to the base constructor; Current reads the raw
	/// item from it and converts it.
	/// </summary>
	private readonly IEnumerator pItems;
	/// <summary>
	/// One of the ObjectToObject methods, fixed by each subclass's constructor.
	/// </summary>
	private readonly Func<object, object> pConvert;

	[SecuritySafeCritical]
	public ConvertingEnumerator(IEnumerator pEnumerator, Func<object, object> convert) : base(pEnumerator)
	{
		pItems = pEnumerator;
		pConvert = convert;
	}

	/// <summary>
	/// Nothing is cached: each read converts again, so reading Current twice for one item gives two
	/// distinct wrappers, and an item that does not match the converter's interface, including
	/// null, comes out unchanged.
	/// </summary>
	public override object Current
	{
		[SecuritySafeCritical]
		get { return pConvert(pItems.Current); }
	}
}

/// <summary>
/// Binds DocumentClassifierDocumentConverter.ObjectToObject, so items read through Current come out
/// as DocumentClassifierDocument wrappers; the classes below follow the same pattern, one converter
/// each.
/// </summary>
internal class DocumentClassifierDocumentEnumerator : ConvertingEnumerator
{
	[SecuritySafeCritical]
	public DocumentClassifierDocumentEnumerator(IEnumerator pEnumerator) : base(pEnumerator, DocumentClassifierDocumentConverter.ObjectToObject) { }
}

internal class DocumentClassifierClassEnumerator : ConvertingEnumerator
{
	[SecuritySafeCritical]
	public DocumentClassifierClassEnumerator(IEnumerator pEnumerator) : base(pEnumerator, DocumentClassifierClassConverter.ObjectToObject) { }
}

internal class DocumentClassifierProjectEnumerator : ConvertingEnumerator
{
	[SecuritySafeCritical]
	public DocumentClassifierProjectEnumerator(IEnumerator pEnumerator) : base(pEnumerator, DocumentClassifierProjectConverter.ObjectToObject) { }
}

internal class FormTemplateEnumerator : ConvertingEnumerator
{
	[SecuritySafeCritical]
	public FormTemplateEnumerator(IEnumerator pEnumerator) : base(pEnumerator, FormTemplateConverter.ObjectToObject) { }
}

internal class FormTemplateLibraryEnumerator : ConvertingEnumerator
{
	[SecuritySafeCritical]
	public FormTemplateLibraryEnumerator(IEnumerator pEnumerator) : base(pEnumerator, FormTemplateLibraryConverter.ObjectToObject) { }
}

/// <summary>
/// Uses LinkWrapper.ObjectToObject as its converter.
/// </summary>
internal class LinkEnumerator : ConvertingEnumerator
{
	[SecuritySafeCritical]
	public LinkEnumerator(IEnumerator pEnumerator) : base(pEnumerator, LinkWrapper.ObjectToObject) { }
}

internal class MatchingFormTemplateEnumerator : ConvertingEnumerator
{
	[SecuritySafeCritical]
	public MatchingFormTemplateEnumerator(IEnumerator pEnumerator) : base(pEnumerator, MatchingFormTemplateConverter.ObjectToObject) { }
}
