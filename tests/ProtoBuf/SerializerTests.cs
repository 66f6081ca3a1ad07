/*
 * Round-trips single values through protobuf-net serializers using a bare ProtoWriter and
 * ProtoReader. RoundTrip writes field 1 with the given wire type followed by the value, rewinds
 * the stream, expects field 1 back and lets the serializer read with no old value.
 */
using System;
using System.IO;
using ProtoBuf;
using ProtoBuf.Meta;
using ProtoBuf.Serializers;
using Xunit;

namespace Tests.ProtoBufSerializers
{
    public class SerializerTests
    {
        private static readonly TypeModel Model = RuntimeTypeModel.Create();

        private static object RoundTrip(IProtoSerializer serializer, WireType wire, object value)
        {
            MemoryStream ms = new MemoryStream();
            using (ProtoWriter writer = ProtoWriter.Create(ms, Model, null))
            {
                ProtoWriter.WriteFieldHeader(1, wire, writer);
                serializer.Write(value, writer);
                // Close flushes the writer's buffer into the stream before it is rewound.
                writer.Close();
            }
            ms.Position = 0;
            using (ProtoReader reader = ProtoReader.Create(ms, Model, null, ms.Length))
            {
                Assert.Equal(1, reader.ReadFieldHeader());
                return serializer.Read(null, reader);
            }
        }

        [Fact]
        public void UnsignedSerializersRoundTripTheirMaximum()
        {
            // Each maximum has all bits set and so takes the longest varint for its type: 3 bytes
            // for ushort, 5 for uint and 10 for ulong.
            Assert.Equal(ushort.MaxValue, RoundTrip(new UInt16Serializer(Model), WireType.Variant, ushort.MaxValue));
            Assert.Equal(uint.MaxValue, RoundTrip(new UInt32Serializer(Model), WireType.Variant, uint.MaxValue));
            Assert.Equal(ulong.MaxValue, RoundTrip(new UInt64Serializer(Model), WireType.Variant, ulong.MaxValue));
        }

        /// <summary>
        /// A minimal string serializer, used as the decorator's inner serializer.
        /// </summary>
        private sealed class StringTail : IProtoSerializer
        {
            public Type ExpectedType { get { return typeof(string); } }
            public bool RequiresOldValue { get { return false; } }
            public bool ReturnsValue { get { return true; } }
            public void Write(object value, ProtoWriter dest) { ProtoWriter.WriteString((string)value, dest); }
            public object Read(object value, ProtoReader source) { return source.ReadString(); }
        }

        [Fact]
        public void UriDecoratorStoresTheAbsoluteUriThroughItsTail()
        {
            Uri uri = new Uri("http://127.0.0.1:8080/a/b?c=d");
            // The Uri is written as a string through StringTail and rebuilt on read, and the
            // rebuilt Uri must equal the original.
            object back = RoundTrip(new UriDecorator(Model, new StringTail()), WireType.String, uri);
            Assert.Equal(uri, back);
        }
    }
}
