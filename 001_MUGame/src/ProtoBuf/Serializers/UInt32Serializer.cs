/*
 * Reads and writes uint values for protobuf-net through ProtoReader.ReadUInt32 and
 * ProtoWriter.WriteUInt32. The constructor ignores its type model.
 */
namespace ProtoBuf.Serializers
{
    using System;
    using ProtoBuf.Meta;

    internal sealed class UInt32Serializer : IProtoSerializer
    {
        private static readonly System.Type expectedType = typeof(uint);

        public UInt32Serializer(ProtoBuf.Meta.TypeModel model)
        {
        }

        public System.Type ExpectedType
        {
            get
            {
                return expectedType;
            }
        }

        bool IProtoSerializer.RequiresOldValue
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// True, so the caller has to take the value returned by Read instead of keeping the old
        /// one.
        /// </summary>
        bool IProtoSerializer.ReturnsValue
        {
            get
            {
                return true;
            }
        }

        public object Read(object value, ProtoReader source)
        {
            return source.ReadUInt32();
        }

        public void Write(object value, ProtoWriter dest)
        {
            // The cast only unboxes a boxed uint. Any other boxed numeric type throws
            // InvalidCastException.
            ProtoWriter.WriteUInt32((uint)value, dest);
        }
    }
}
