// Stand-in for protobuf-net's internal IProtoSerializer (outside library; the package keeps it internal), made public so the
// project's copied serializers in 001_MUGame/src/ProtoBuf can implement it. Only the members those copies use.
namespace ProtoBuf.Serializers
{
    public interface IProtoSerializer
    {
        System.Type ExpectedType { get; }

        bool RequiresOldValue { get; }

        bool ReturnsValue { get; }

        void Write(object value, ProtoWriter dest);

        object Read(object value, ProtoReader source);
    }
}
