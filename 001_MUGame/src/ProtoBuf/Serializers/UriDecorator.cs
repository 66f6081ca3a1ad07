/*
 * Serializes System.Uri by wrapping a string serializer held as Tail. Writing sends the URI's
 * AbsoluteUri text, and reading turns that string back into a Uri. The Tail must handle strings,
 * because Read casts its result to string.
 */
namespace ProtoBuf.Serializers
{
    using System;
    using ProtoBuf;
    using ProtoBuf.Meta;

    internal sealed class UriDecorator : ProtoDecoratorBase
    {
        private static readonly Type expectedType = typeof(System.Uri);

        public UriDecorator(ProtoBuf.Meta.TypeModel model, IProtoSerializer tail) : base(tail)
        {
        }

        public override System.Type ExpectedType
        {
            get
            {
                return expectedType;
            }
        }

        public override bool RequiresOldValue
        {
            get
            {
                return false;
            }
        }

        public override bool ReturnsValue
        {
            get
            {
                return true;
            }
        }

        public override void Write(object value, ProtoWriter dest)
        {
            // AbsoluteUri throws InvalidOperationException for a relative Uri, so only absolute
            // URIs can be written.
            Tail.Write(((System.Uri)value).AbsoluteUri, dest);
        }

        public override object Read(object value, ProtoReader source)
        {
            string uriString = (string)Tail.Read(null, source);
            // An empty string reads back as null rather than a Uri. Any other text must parse, or
            // the Uri constructor throws UriFormatException.
            return uriString.Length == 0 ? null : new System.Uri(uriString);
        }
    }
}
