/*
 * Reads and writes ushort values for protobuf-net by passing the work to ProtoReader.ReadUInt16
 * and ProtoWriter.WriteUInt16. The type model given to the constructor is not kept.
 */
namespace ProtoBuf.Serializers
{
    using System;
    using ProtoBuf.Meta;

    internal class UInt16Serializer : IProtoSerializer
    {
        private static readonly System.Type expectedType = typeof(ushort);

        public UInt16Serializer(ProtoBuf.Meta.TypeModel model)
        {
        }

        public virtual System.Type ExpectedType
        {
            get
            {
                return expectedType;
            }
        }

        /// <summary>
        /// False because a ushort is read whole and never merged into an existing value.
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

        public virtual object Read(object value, ProtoReader source)
        {
            return source.ReadUInt16();
        }

        public virtual void Write(object value, ProtoWriter dest)
        {
            // Unboxing needs a boxed ushort. A boxed int holding the same number throws
            // InvalidCastException.
            ProtoWriter.WriteUInt16((ushort)value, dest);
        }
    }
}
