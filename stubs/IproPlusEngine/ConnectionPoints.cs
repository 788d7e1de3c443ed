// The engine's stand-in: connection points, so that the library's event sinks are advised and
// called as with the native engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;

namespace IproPlusEngine
{
	/// <summary>
	/// An engine object that sends events: its connection points are found by the sink
	/// interface's GUID, created on first use.
	/// </summary>
	public class EventSource : IConnectionPointContainer
	{
		readonly Dictionary<Guid, ConnectionPoint> points = new Dictionary<Guid, ConnectionPoint>();

		public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
		{
			lock (points)
			{
				ConnectionPoint p;
				if (!points.TryGetValue(riid, out p))
					points[riid] = p = new ConnectionPoint(this, riid);
				ppCP = p;
			}
		}

		public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
		{
			throw new NotSupportedException("The stand-in does not enumerate its connection points.");
		}

		/// <summary>
		/// Calls every advised sink of type T.
		/// </summary>
		protected void Fire<T>(Action<T> call) where T : class
		{
			ConnectionPoint p;
			lock (points)
				points.TryGetValue(typeof(T).GUID, out p);
			if (p != null)
				foreach (T sink in p.Sinks.OfType<T>())
					call(sink);
		}

		sealed class ConnectionPoint : IConnectionPoint
		{
			readonly IConnectionPointContainer container;
			readonly Guid iid;
			readonly Dictionary<int, object> sinks = new Dictionary<int, object>();
			int lastCookie;

			public ConnectionPoint(IConnectionPointContainer container, Guid iid)
			{
				this.container = container;
				this.iid = iid;
			}

			public object[] Sinks
			{
				get { lock (sinks) return sinks.Values.ToArray(); }
			}

			public void GetConnectionInterface(out Guid pIID) { pIID = iid; }

			public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { ppCPC = container; }

			public void Advise(object pUnkSink, out int pdwCookie)
			{
				lock (sinks)
					sinks[pdwCookie = ++lastCookie] = pUnkSink;
			}

			public void Unadvise(int dwCookie)
			{
				lock (sinks)
					sinks.Remove(dwCookie);
			}

			public void EnumConnections(out IEnumConnections ppEnum)
			{
				throw new NotSupportedException("The stand-in does not enumerate its connections.");
			}
		}
	}
}
