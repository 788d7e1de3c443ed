/*
 * Wraps one COM converter object behind a managed class. Each property and method forwards to the
 * held IConverter, and methods that return other COM objects pass them through wrapper helpers, so
 * callers get managed classes back. The reference lives in pInterface from construction until
 * Dispose releases it and sets it to null; after that, every forwarding member throws on the null
 * reference. Settings move between a converter and a SettingManager through CloneAt, CopyTo and
 * CopyFrom.
 */
namespace Galtarix.OmniPageCSDK.IproPlus {

using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Diagnostics;
using System.ComponentModel;
using System.Collections;
using System.Runtime.Versioning;
using System.Security;

public class Converter : IproPlusClass, System.IDisposable
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal IConverter pInterface;
	
	[EditorBrowsable(EditorBrowsableState.Never)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal override object IproPlusInterface
	{
		[SecuritySafeCritical]
		get 
		{
			return pInterface;
		}
	}

	[SecuritySafeCritical]
	internal Converter(Object p)
	{
		strStack = null;
		pInterface = (IConverter) p;
		CDebugObjects.Debug(this);
	}

	[SecuritySafeCritical]
	private void ReleaseInterface()
	{
		
		try
		{
			IConverter pLocal = pInterface;
			if (pLocal != null)
			{
				Marshal.ReleaseComObject(pLocal);
			}
		}
		catch (System.Exception)
		{
		}
		
		pInterface = null;
	}

	[SecuritySafeCritical]
	private void ReleaseInterfaceWithTrace()
	{
		
		if (strStack != null)
		{
			Debug.Write(strStack);
		}
		try
		{
			IConverter pLocal = pInterface;
			if (pLocal != null)
			{
				Marshal.ReleaseComObject(pLocal);
			}
		}
		catch (System.Exception)
		{
		}
		
		pInterface = null;
	}
	
	[SecuritySafeCritical]
	public IEnumerator GetEnumerator()
	{
		// Each item of the COM enumerator reaches callers through ConverterPropertyEnumerator
		// rather than raw.
		return new ConverterPropertyEnumerator(pInterface.GetEnumerator());
	}

	[System.Runtime.CompilerServices.IndexerName("Properties")]
	public Object this[String FullName]
	{
		[SecuritySafeCritical]
		get
		{
			return pInterface[FullName];
		}
		[SecuritySafeCritical]
		set
		{
			pInterface[FullName] = value;
		}
	}

	public string Name
	{
		[SecuritySafeCritical]
		get
		{
			return pInterface.Name;
		}
	}

	public string DisplayName
	{
		[SecuritySafeCritical]
		get
		{
			return pInterface.DisplayName;
		}
	}

	[SecuritySafeCritical]
	public void GetEngine(out Engine Engine)
	{
		Engine = EngineConverter.InterfaceToClass(pInterface.Engine);
	}

	[SecuritySafeCritical]
	public void SetDefaults()
	{
		pInterface.SetDefaults();
	}

	[SecuritySafeCritical]
	public void LoadSettings([In] string FileName)
	{
		pInterface.LoadSettings(FileName);
	}

	[SecuritySafeCritical]
	public void SaveSettings([In] string FileName)
	{
		pInterface.SaveSettings(FileName);
	}

	public bool Cloned
	{
		[SecuritySafeCritical]
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return pInterface.Cloned;
		}
	}

	[SecuritySafeCritical]
	public void GetParent(out Converter Parent)
	{
		Parent = ConverterWrapper.InterfaceToClass(pInterface.Parent);
	}

	public CONV_FILEOPTIONS FileOption
	{
		[SecuritySafeCritical]
		get
		{
			return pInterface.FileOption;
		}
		[SecuritySafeCritical]
		set
		{
			pInterface.FileOption = value;
		}
	}

	public CONV_FORMATLEVEL FormattingLevel
	{
		[SecuritySafeCritical]
		get
		{
			return pInterface.FormattingLevel;
		}
		[SecuritySafeCritical]
		set
		{
			pInterface.FormattingLevel = value;
		}
	}

	[SecuritySafeCritical]
	public void Item([In] Object Index, out ConverterProperty Item)
	{
		Item = ConverterPropertyWrapper.InterfaceToClass(pInterface.Item(Index));
	}
	public int Count
	{
		[SecuritySafeCritical]
		get
		{
			return pInterface.Count;
		}
	}

	public string Extension
	{
		[SecuritySafeCritical]
		get
		{
			return pInterface.Extension;
		}
	}


	[SecuritySafeCritical]
	public void CloneAt([In] SettingManager SettingManager, out Converter Result)
	{
		Result = ConverterWrapper.InterfaceToClass(pInterface.CloneAt(SettingManagerUnwrapper.ClassToInterface(SettingManager)));
	}

	[SecuritySafeCritical]
	public void CopyTo([In] SettingManager SettingManager)
	{
		pInterface.CopyTo(SettingManagerUnwrapper.ClassToInterface(SettingManager));
	}

	[SecuritySafeCritical]
	public void CopyFrom([In] SettingManager SettingManager)
	{
		pInterface.CopyFrom(SettingManagerUnwrapper.ClassToInterface(SettingManager));
	}

	[SecuritySafeCritical]
	public void GetChildConverters(out String[] Names, out String[] SubPathes)
	{
		pInterface.GetChildConverters(out Names, out SubPathes);
	}

	[SecuritySafeCritical]
	public void SetChildConverters([In] String[] Names, [In] String[] SubPathes)
	{
		pInterface.SetChildConverters(Names, SubPathes);
	}
	
	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			ReleaseInterface();
		}
		else
		{
			ReleaseInterfaceWithTrace();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		System.GC.SuppressFinalize(this);
	}
}

}
