// Small replacement of the Thrift runtime: the compact protocol of the Thrift specification
// (zigzag varints, field-id deltas, bools folded into field headers, little-endian doubles).
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Text;
using Thrift.Transport;

namespace Thrift.Protocol
{
	public class TCompactProtocol : TProtocol
	{
		// Compact type codes, indexed by TType; 0xFF marks a type with no compact code.
		private static readonly byte[] compactCodes = { 0, 0xFF, 1, 3, 7, 0xFF, 4, 0xFF, 5, 0xFF, 6, 8, 12, 11, 10, 9 };
		// TType of each compact code (1 and 2 are bool true and false).
		private static readonly TType[] wireTypes = {
			TType.Stop, TType.Bool, TType.Bool, TType.Byte, TType.I16, TType.I32, TType.I64, TType.Double,
			TType.String, TType.List, TType.Set, TType.Map, TType.Struct
		};
		private const byte BoolTrue = 1;
		private const byte BoolFalse = 2;

		private readonly Stack<short> fieldIdStack = new Stack<short>();
		private short lastFieldId;
		private TField? pendingBoolField;
		private bool? pendingBoolValue;
		private readonly byte[] buffer = new byte[10];

		public TCompactProtocol(TTransport trans) : base(trans)
		{
		}

		private static byte CompactCode(TType type)
		{
			byte code = (int)type < compactCodes.Length ? compactCodes[(int)type] : (byte)0xFF;
			if (code == 0xFF) {
				throw new TProtocolException(TProtocolException.INVALID_DATA, "No compact code for Thrift type " + type);
			}
			return code;
		}

		private static TType WireType(int code)
		{
			if (code >= wireTypes.Length) {
				throw new TProtocolException(TProtocolException.INVALID_DATA, "Unknown compact type code " + code);
			}
			return wireTypes[code];
		}

		// --- writing ---

		private void WriteRawByte(byte b)
		{
			buffer[0] = b;
			trans.Write(buffer, 0, 1);
		}

		private void WriteVarint(ulong n)
		{
			int i = 0;
			while (n >= 0x80) {
				buffer[i++] = (byte)(n | 0x80);
				n >>= 7;
			}
			buffer[i++] = (byte)n;
			trans.Write(buffer, 0, i);
		}

		private void WriteFieldHeader(TField field, byte code)
		{
			int delta = field.ID - lastFieldId;
			if (delta > 0 && delta <= 15) {
				WriteRawByte((byte)(delta << 4 | code));
			} else {
				WriteRawByte(code);
				WriteI16(field.ID);
			}
			lastFieldId = field.ID;
		}

		private void WriteCollectionBegin(TType elementType, int count)
		{
			if (count < 15) {
				WriteRawByte((byte)(count << 4 | CompactCode(elementType)));
			} else {
				WriteRawByte((byte)(0xF0 | CompactCode(elementType)));
				WriteVarint((uint)count);
			}
		}

		public override void WriteStructBegin(TStruct struc)
		{
			fieldIdStack.Push(lastFieldId);
			lastFieldId = 0;
		}

		public override void WriteStructEnd()
		{
			lastFieldId = fieldIdStack.Pop();
		}

		/// <summary>
		/// A bool field's header waits for WriteBool, which folds the value into it.
		/// </summary>
		public override void WriteFieldBegin(TField field)
		{
			if (field.Type == TType.Bool) {
				pendingBoolField = field;
			} else {
				WriteFieldHeader(field, CompactCode(field.Type));
			}
		}

		public override void WriteFieldEnd()
		{
		}

		public override void WriteFieldStop()
		{
			WriteRawByte(0);
		}

		public override void WriteMapBegin(TMap map)
		{
			if (map.Count == 0) {
				WriteRawByte(0);
			} else {
				WriteVarint((uint)map.Count);
				WriteRawByte((byte)(CompactCode(map.KeyType) << 4 | CompactCode(map.ValueType)));
			}
		}

		public override void WriteMapEnd()
		{
		}

		public override void WriteListBegin(TList list)
		{
			WriteCollectionBegin(list.ElementType, list.Count);
		}

		public override void WriteListEnd()
		{
		}

		public override void WriteSetBegin(TSet set)
		{
			WriteCollectionBegin(set.ElementType, set.Count);
		}

		public override void WriteSetEnd()
		{
		}

		public override void WriteBool(bool b)
		{
			byte code = b ? BoolTrue : BoolFalse;
			if (pendingBoolField.HasValue) {
				WriteFieldHeader(pendingBoolField.Value, code);
				pendingBoolField = null;
			} else {
				WriteRawByte(code);
			}
		}

		public override void WriteI16(short i16)
		{
			WriteI32(i16);
		}

		public override void WriteI32(int i32)
		{
			WriteVarint((uint)((i32 << 1) ^ (i32 >> 31)));
		}

		public override void WriteI64(long i64)
		{
			WriteVarint((ulong)((i64 << 1) ^ (i64 >> 63)));
		}

		public override void WriteDouble(double d)
		{
			BinaryPrimitives.WriteDoubleLittleEndian(buffer, d);
			trans.Write(buffer, 0, 8);
		}

		public override void WriteString(string s)
		{
			// A null string raises TProtocolException here; the Thrift library's version fails
			// inside Encoding.UTF8.GetBytes with ArgumentNullException instead.
			if (s == null) {
				throw new TProtocolException(TProtocolException.INVALID_DATA, "Cannot write a null Thrift string");
			}
			byte[] bytes = Encoding.UTF8.GetBytes(s);
			WriteVarint((uint)bytes.Length);
			trans.Write(bytes, 0, bytes.Length);
		}

		// --- reading ---

		private byte ReadRawByte()
		{
			trans.ReadAll(buffer, 0, 1);
			return buffer[0];
		}

		private ulong ReadVarint(int maxBytes)
		{
			ulong result = 0;
			for (int shift = 0; shift < maxBytes * 7; shift += 7) {
				byte b = ReadRawByte();
				result |= (ulong)(b & 0x7F) << shift;
				if ((b & 0x80) == 0) {
					return result;
				}
			}
			throw new TProtocolException(TProtocolException.INVALID_DATA, "Varint too long");
		}

		private int ReadSize()
		{
			int size = (int)(uint)ReadVarint(5);
			if (size < 0) {
				throw new TProtocolException(TProtocolException.NEGATIVE_SIZE, "Negative Thrift size " + size);
			}
			return size;
		}

		public override TStruct ReadStructBegin()
		{
			fieldIdStack.Push(lastFieldId);
			lastFieldId = 0;
			return new TStruct();
		}

		public override void ReadStructEnd()
		{
			lastFieldId = fieldIdStack.Pop();
		}

		public override TField ReadFieldBegin()
		{
			byte header = ReadRawByte();
			int code = header & 0x0F;
			TField field = new TField();
			field.Type = WireType(code);
			if (field.Type == TType.Stop) {
				return field;
			}
			int delta = header >> 4;
			field.ID = delta == 0 ? ReadI16() : (short)(lastFieldId + delta);
			if (field.Type == TType.Bool) {
				pendingBoolValue = code == BoolTrue;
			}
			lastFieldId = field.ID;
			return field;
		}

		public override void ReadFieldEnd()
		{
		}

		public override TMap ReadMapBegin()
		{
			int size = ReadSize();
			byte types = size == 0 ? (byte)0 : ReadRawByte();
			return new TMap(WireType(types >> 4), WireType(types & 0x0F), size);
		}

		public override void ReadMapEnd()
		{
		}

		public override TList ReadListBegin()
		{
			byte header = ReadRawByte();
			int size = header >> 4;
			if (size == 15) {
				size = ReadSize();
			}
			return new TList(WireType(header & 0x0F), size);
		}

		public override void ReadListEnd()
		{
		}

		public override TSet ReadSetBegin()
		{
			TList list = ReadListBegin();
			return new TSet(list.ElementType, list.Count);
		}

		public override void ReadSetEnd()
		{
		}

		public override bool ReadBool()
		{
			if (pendingBoolValue.HasValue) {
				bool value = pendingBoolValue.Value;
				pendingBoolValue = null;
				return value;
			}
			return ReadRawByte() == BoolTrue;
		}

		public override sbyte ReadByte()
		{
			return (sbyte)ReadRawByte();
		}

		public override short ReadI16()
		{
			return (short)ReadI32();
		}

		public override int ReadI32()
		{
			uint n = (uint)ReadVarint(5);
			return (int)(n >> 1) ^ -(int)(n & 1);
		}

		public override long ReadI64()
		{
			ulong n = ReadVarint(10);
			return (long)(n >> 1) ^ -(long)(n & 1);
		}

		public override double ReadDouble()
		{
			trans.ReadAll(buffer, 0, 8);
			return BinaryPrimitives.ReadDoubleLittleEndian(buffer);
		}

		public override string ReadString()
		{
			return Encoding.UTF8.GetString(ReadBinary());
		}

		public override byte[] ReadBinary()
		{
			byte[] bytes = new byte[ReadSize()];
			trans.ReadAll(bytes, 0, bytes.Length);
			return bytes;
		}
	}
}
