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
				// Any GUID gets a point here, made on first request, whereas a COM container
				// answers CONNECT_E_NOCONNECTION for an interface it does not source.
				if (!points.TryGetValue(riid, out p))
					points[riid] = p = new ConnectionPoint(this, riid);
				ppCP = p;
			}
		}

		public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
		{
			lock (points)
				ppEnum = new Enumerator<IConnectionPoint>(points.Values.ToArray<IConnectionPoint>());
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
				// Any object is stored without being queried for the point's interface, whereas
				// COM Advise fails with CONNECT_E_CANNOTCONNECT; Fire skips sinks not of T.
				lock (sinks)
					sinks[pdwCookie = ++lastCookie] = pUnkSink;
			}

			public void Unadvise(int dwCookie)
			{
				// An unknown cookie is ignored here, whereas COM Unadvise reports
				// CONNECT_E_NOCONNECTION.
				lock (sinks)
					sinks.Remove(dwCookie);
			}

			public void EnumConnections(out IEnumConnections ppEnum)
			{
				lock (sinks)
					ppEnum = new Enumerator<CONNECTDATA>(sinks.Select(s => new CONNECTDATA { dwCookie = s.Key, pUnk = s.Value }).ToArray());
			}
		}

		/// <summary>
		/// The COM enumerator of connection points and of connections over a snapshot.
		/// </summary>
		sealed class Enumerator<T> : IEnumConnectionPoints, IEnumConnections
		{
			readonly T[] items;
			int next;

			public Enumerator(T[] items, int next = 0)
			{
				this.items = items;
				this.next = next;
			}

			int Next(int celt, Array into, IntPtr pceltFetched)
			{
				int n = 0;
				for (; n < celt && next < items.Length; n++)
					into.SetValue(items[next++], n);
				if (pceltFetched != IntPtr.Zero)
					System.Runtime.InteropServices.Marshal.WriteInt32(pceltFetched, n);
				return n == celt ? 0 : 1;
			}

			public int Next(int celt, IConnectionPoint[] rgelt, IntPtr pceltFetched) => Next(celt, (Array) rgelt, pceltFetched);
			public int Next(int celt, CONNECTDATA[] rgelt, IntPtr pceltFetched) => Next(celt, (Array) rgelt, pceltFetched);

			public int Skip(int celt)
			{
				next = Math.Min(items.Length, next + celt);
				return next < items.Length ? 0 : 1;
			}

			public void Reset() => next = 0;
			public void Clone(out IEnumConnectionPoints ppenum) => ppenum = new Enumerator<T>(items, next);
			public void Clone(out IEnumConnections ppenum) => ppenum = new Enumerator<T>(items, next);
		}
	}
}
