// Stand-in for protobuf-net's internal ProtoDecoratorBase (outside library; the package keeps it internal), made public so the
// project's UriDecorator can derive from it: a serializer that hands its work on to a tail serializer.
namespace ProtoBuf.Serializers
{
    public abstract class ProtoDecoratorBase : IProtoSerializer
    {
        protected readonly IProtoSerializer Tail;

        protected ProtoDecoratorBase(IProtoSerializer tail)
        {
            Tail = tail;
        }

        public abstract System.Type ExpectedType { get; }

        public abstract bool RequiresOldValue { get; }

        public abstract bool ReturnsValue { get; }

        public abstract void Write(object value, ProtoWriter dest);

        public abstract object Read(object value, ProtoReader source);
    }
}
