/*
 * Checks the COM event provider named by the ComEventInterface attribute on
 * _IFileItemEvents_Event. The provider is built over a fake connection point container. When a
 * handler is added, it must look up the _IFileItemEvents connection point and advise a sink.
 * Raising events on that sink must then reach the handler, and the ref cancel flag must flow back
 * to the caller.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using UploaderXLib;
using Xunit;

namespace Elderel.Tests.UploaderXLib
{
    public class FileItemEventsTests
    {
        // Connection point container of a component, as the provider finds it: records the
        // interface asked for and the sink advised.
        class Container : IConnectionPointContainer, IConnectionPoint
        {
            public Guid Asked;
            public object Sink;
            public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP) { Asked = riid; ppCP = this; }
            public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) => throw new NotSupportedException();
            /// <summary>
            /// The sink is kept so the test can raise events on it directly, as the component
            /// would.
            /// </summary>
            public void Advise(object pUnkSink, out int pdwCookie) { Sink = pUnkSink; pdwCookie = 7; }
            public void Unadvise(int dwCookie) => throw new NotSupportedException();
            public void GetConnectionInterface(out Guid pIID) => throw new NotSupportedException();
            public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) => throw new NotSupportedException();
            public void EnumConnections(out IEnumConnections ppEnum) => throw new NotSupportedException();
        }

        [Fact]
        public void SinkForwardsEventToHandlerAddedThroughProvider()
        {
            var container = new Container();
            var attr = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(_IFileItemEvents_Event), typeof(ComEventInterfaceAttribute));
            // The provider type is known only through the attribute, so it is created by
            // reflection with the container as its constructor argument.
            var events = (_IFileItemEvents_Event)Activator.CreateInstance(attr.EventProvider, container);
            object seenItem = null;
            int seenOld = 0, seenNew = 0;
            events.OnStateChanging += (object item, int oldState, int newState, ref bool cancel) =>
            {
                seenItem = item; seenOld = oldState; seenNew = newState; cancel = true;
            };

            // This is checked after the handler is added, because by this point the provider must
            // already have asked for the connection point and advised a sink.
            Assert.Equal(typeof(_IFileItemEvents).GUID, container.Asked);
            var sink = Assert.IsAssignableFrom<_IFileItemEvents>(container.Sink);
            bool veto = false;
            sink.OnStateChanging("item", 1, 2, ref veto);
            // No handler is attached for OnStateChanged, so this call must not disturb the values
            // recorded by OnStateChanging.
            sink.OnStateChanged("item", 2, 3);
            Assert.True(veto);
            Assert.Equal("item", seenItem);
            Assert.Equal(1, seenOld);
            Assert.Equal(2, seenNew);
        }
    }
}
