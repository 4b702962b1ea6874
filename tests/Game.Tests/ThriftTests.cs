using System.IO;
using Thrift.Protocol;
using Thrift.Transport;
using ThriftProtocol;
using Xunit;

public class ThriftTests
{
	private static byte[] Encode(TAbstractBase value)
	{
		var stream = new MemoryStream();
		value.Write(new TCompactProtocol(new TStreamTransport(null, stream)));
		return stream.ToArray();
	}

	private static TProtocol Reader(byte[] bytes, int length)
	{
		return new TCompactProtocol(new TStreamTransport(new MemoryStream(bytes, 0, length), null));
	}

	[Fact]
	public void ThriftTestRequestReadsBackAsAValidResponse()
	{
		byte[] bytes = Encode(ThriftTest.MakeThriftTestRequest());
		var response = new ThriftTestResponse();
		response.Read(Reader(bytes, bytes.Length));
		ThriftTest.VerifyThriftTestResponse(response);
	}

	[Fact]
	public void UnknownFieldIsSkipped()
	{
		var stream = new MemoryStream();
		var prot = new TCompactProtocol(new TStreamTransport(null, stream));
		prot.WriteStructBegin(new TStruct("GachaExtraItem"));
		prot.WriteFieldBegin(new TField { Type = TType.I32, ID = 1 });
		prot.WriteI32(7);
		// Field 40 is no field of GachaExtraItem: a struct holding a bool, a string and a map.
		prot.WriteFieldBegin(new TField { Type = TType.Struct, ID = 40 });
		prot.WriteStructBegin(new TStruct("Extra"));
		prot.WriteFieldBegin(new TField { Type = TType.Bool, ID = 1 });
		prot.WriteBool(true);
		prot.WriteFieldBegin(new TField { Type = TType.String, ID = 30 });
		prot.WriteString("extra");
		prot.WriteFieldBegin(new TField { Type = TType.Map, ID = 2 });
		prot.WriteMapBegin(new TMap(TType.I64, TType.Double, 1));
		prot.WriteI64(-5);
		prot.WriteDouble(0.5);
		prot.WriteFieldStop();
		prot.WriteStructEnd();
		prot.WriteFieldBegin(new TField { Type = TType.I32, ID = 2 });
		prot.WriteI32(3);
		prot.WriteFieldStop();
		prot.WriteStructEnd();

		var item = new GachaExtraItem();
		item.Read(Reader(stream.ToArray(), (int)stream.Length));
		Assert.Equal(7, item.ItemId);
		Assert.Equal(3, item.Amount);
	}

	[Fact]
	public void StreamCutShortRaisesTProtocolException()
	{
		byte[] bytes = Encode(ThriftTest.MakeThriftTestRequest());
		for (int length = 0; length < bytes.Length; length++) {
			Assert.Throws<TProtocolException>(() => new ThriftTestResponse().Read(Reader(bytes, length)));
		}
	}
}
