/*
 * Reads and writes ulong values for protobuf-net through ProtoReader.ReadUInt64 and
 * ProtoWriter.WriteUInt64. The type model passed in is unused.
 */
namespace ProtoBuf.Serializers
{
    using System;
    using ProtoBuf.Meta;

    internal sealed class UInt64Serializer : IProtoSerializer
    {
        private static readonly System.Type expectedType = typeof(ulong);

        public UInt64Serializer(ProtoBuf.Meta.TypeModel model)
        {
        }

        public System.Type ExpectedType
        {
            get
            {
                return expectedType;
            }
        }

        /// <summary>
        /// No existing value is needed, because each read produces a complete ulong.
        /// </summary>
        bool IProtoSerializer.RequiresOldValue
        {
            get
            {
                return false;
            }
        }

        bool IProtoSerializer.ReturnsValue
        {
            get
            {
                return true;
            }
        }

        public object Read(object value, ProtoReader source)
        {
            return source.ReadUInt64();
        }

        public void Write(object value, ProtoWriter dest)
        {
            // The object must be a boxed ulong. A boxed long or int throws InvalidCastException,
            // even when the number fits.
            ProtoWriter.WriteUInt64((ulong)value, dest);
        }
    }
}
