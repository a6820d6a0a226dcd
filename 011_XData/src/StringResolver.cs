/*
 * Keeps static state for integer-keyed string lookups. The static constructor sizes an
 * int-to-string map and builds a seed from the frame that started type initialization, recording
 * in callerFlags whether that caller came through RuntimeMethodHandle, was absent, came from
 * another assembly or came from this one. IntStringMap stores entries by linear probing in a
 * power-of-two table and doubles it when more than half full. BinaryStreamReader reads
 * little-endian 16- and 32-bit integers and runs of bytes from a stream.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;


internal static partial class StringResolver
{
	private static int position;

	private static byte[] data;

	private static byte[] key;

	private static short version;

	private static StringResolver.BinaryStreamReader reader;

	private static int length;

	private static StringResolver.IntStringMap map;

	private static StringResolver.j callerFlags;

	private static int seed;

	[MethodImpl(MethodImplOptions.NoInlining)]
	static StringResolver()
	{
		int delta;
		StackFrame callerFrame;
		Type callerType;
		int frameIndex, seedValue;
		int baseValue = -366166251;
		delta = 1862070023 - baseValue;
		map = new StringResolver.IntStringMap(baseValue + -1700564900 ^ delta);
		frameIndex = 1;
		MethodBase callerMethod;
		// Skipping one frame leaves the caller at index 0, which is why frameIndex is decremented
		// before GetFrame.
		StackTrace trace = new StackTrace(frameIndex, false);
		frameIndex--;
		callerFrame = trace.GetFrame(frameIndex);
		seedValue = ~-(-~~-(-~~-~((baseValue ^ 1780462002) - delta))) ^ -~-~~-(-~~(baseValue + 2118693654 + delta));
		callerMethod = callerFrame == null ? null : callerFrame.GetMethod();
		if (callerFrame != null)
		{
			seedValue ^= -~-~~-(-~~(baseValue ^ -2084925210 ^ delta));
		}
		callerType = callerMethod == null ? null : callerMethod.DeclaringType;
		if (callerType == typeof(System.RuntimeMethodHandle))
		{
			seedValue ^= baseValue + -1862069216 + delta + frameIndex;
			callerFlags |= StringResolver.j.FromReflection;
		}
		else if (callerType == null)
		{
			seedValue ^= ~-(-~~-~-~(1862032974 - baseValue - delta));
			callerFlags = StringResolver.j.NoCaller | callerFlags;
		}
		else if (callerType.Assembly != typeof(StringResolver).Assembly)
		{
			callerFlags = StringResolver.j.ForeignAssembly | callerFlags;
			seedValue ^= -1137867806 + baseValue + delta;
		}
		else
		{
			callerFlags = StringResolver.j.OwnAssembly | callerFlags;
			seedValue ^= ~-(-~-~~-(-~~(1862045987 - baseValue - delta))) - frameIndex;
		}
		// Each caller branch XORs a different constant into seedValue, which is then added to
		// seed.
		seed = seedValue + seed;
	}

	[DefaultMember("Item")]
	internal sealed class IntStringMap
	{
		internal struct Entry
		{
			public int Key;

			public string Value;
		}

		private StringResolver.IntStringMap.Entry[] entries;

		private int count;

		public IntStringMap()
		{
			entries = new StringResolver.IntStringMap.Entry[16];
		}

		/// <summary>
		/// Starts at 16 slots and doubles until the size reaches twice the capacity: 20 becomes 40,
		/// giving 16, 32, 64; an overflow to a negative size falls back to 16.
		/// </summary>
		public IntStringMap(int capacity)
		{
			int size = 16;
			capacity <<= 1;
			while (size < capacity && size > 0)
			{
				size <<= 1;
			}
			if (size < 0)
			{
				size = 16;
			}
			entries = new StringResolver.IntStringMap.Entry[size];
		}

		public int GetCount()
		{
			return count;
		}

		/// <summary>
		/// Reinserts every non-null entry into a table twice the size; when doubling overflows, the
		/// table is left as it is.
		/// </summary>
		private void Grow()
		{
			StringResolver.IntStringMap.Entry[] oldEntries = entries;
			int oldLength = oldEntries.Length;
			int newLength = oldLength * 2;
			if (newLength <= 0)
			{
				return;
			}
			StringResolver.IntStringMap.Entry[] newEntries = new StringResolver.IntStringMap.Entry[newLength];
			int newCount = 0;
			for (int index = 0; index < oldLength; index++)
			{
				string value = oldEntries[index].Value;
				if (value != null)
				{
					int entryKey = oldEntries[index].Key;
					int slot = entryKey & newLength - 1;
					for (;;)
					{
						if (newEntries[slot].Value == null)
						{
							newEntries[slot].Value = value;
							newEntries[slot].Key = entryKey;
							newCount++;
							break;
						}
						slot++;
						if (slot >= newLength)
						{
							slot = 0;
						}
					}
				}
			}
			entries = newEntries;
			count = newCount;
		}

		public string Get(int entryKey)
		{
			StringResolver.IntStringMap.Entry[] table = entries;
			int tableLength = table.Length;
			// Masking with length - 1 always gives a valid slot, even for negative keys: -3 & 15
			// is 13.
			int slot = entryKey & tableLength - 1;
			string result = null;
			// Probes forward and wraps until the key matches or an empty slot is reached; a
			// missing key yields null.
			while (table[slot].Key != entryKey)
			{
				if (table[slot].Value == null)
				{
					break;
				}
				slot++;
				if (slot >= tableLength)
				{
					slot = 0;
				}
			}
			result = table[slot].Value;
			return result;
		}

		/// <summary>
		/// Overwrites the value for an existing key or takes the first empty slot, and grows once
		/// count passes half the table, which keeps empty slots available so probing ends.
		/// </summary>
		public void Set(int entryKey, string value)
		{
			StringResolver.IntStringMap.Entry[] table = entries;
			int tableLength = table.Length;
			int threshold = tableLength >> 1;
			int slot = entryKey & tableLength - 1;
			for (;;)
			{
				int slotKey = table[slot].Key;
				bool isEmpty = table[slot].Value == null;
				if (slotKey == entryKey || isEmpty)
				{
					table[slot].Value = value;
					if (isEmpty)
					{
						table[slot].Key = entryKey;
						count++;
						if (count > threshold)
						{
							Grow();
						}
					}
					return;
				}
				slot++;
				if (slot >= tableLength)
				{
					slot = 0;
				}
			}
		}
	}

	private sealed class BinaryStreamReader
	{
		private Stream stream;

		private byte[] buffer;

		public BinaryStreamReader(Stream input)
		{
			stream = input;
			buffer = new byte[4];
		}

		public Stream GetStream()
		{
			return stream;
		}

		public short ReadInt16()
		{
			FillBuffer(2);
			// Little-endian: the bytes 0x34 then 0x12 give 0x1234.
			return (short)(buffer[0] | buffer[1] << 8);
		}

		public int ReadInt32()
		{
			FillBuffer(4);
			return buffer[0] | buffer[1] << 8 | buffer[2] << 16 | buffer[3] << 24;
		}

		private void ThrowEndOfStream()
		{
			throw new EndOfStreamException();
		}

		/// <summary>
		/// Throws EndOfStreamException if the stream ends before byteCount bytes are read.
		/// </summary>
		private void FillBuffer(int byteCount)
		{
			int offset = 0;
			int read = 0;
			if (byteCount == 1)
			{
				read = stream.ReadByte();
				if (read == -1)
				{
					ThrowEndOfStream();
				}
				buffer[0] = (byte)read;
				return;
			}
			do
			{
				read = stream.Read(buffer, offset, byteCount - offset);
				if (read == 0)
				{
					ThrowEndOfStream();
				}
				offset += read;
			} while (offset < byteCount);
		}

		public void Close()
		{
			Stream current = stream;
			stream = null;
			if (current != null)
			{
				current.Close();
			}
			buffer = null;
		}

		/// <summary>
		/// Unlike FillBuffer, a short stream does not throw; the result is trimmed to the bytes
		/// actually read.
		/// </summary>
		public byte[] ReadBytes(int byteCount)
		{
			if (byteCount < 0)
			{
				throw new ArgumentOutOfRangeException();
			}
			byte[] result = new byte[byteCount];
			int offset = 0;
			do
			{
				int read = stream.Read(result, offset, byteCount);
				if (read == 0)
				{
					break;
				}
				offset += read;
				byteCount -= read;
			} while (byteCount > 0);
			if (offset != result.Length)
			{
				byte[] trimmed = new byte[offset];
				Buffer.BlockCopy(result, 0, trimmed, 0, offset);
				result = trimmed;
			}
			return result;
		}
	}
}
