/*
 * Frames objects on a stream such as a pipe: each message is a 4-byte length prefix followed by a
 * BinaryFormatter payload. SendData serializes to memory, then writes prefix and payload and
 * flushes; ReadData reads the prefix, copies exactly that many bytes in chunks, then deserializes
 * through a binder that admits only contract types, simple values and generic collections of them.
 * Both ends must frame messages this way.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace Optima.PrintProxy.Contracts
{
    public class NamedPipesStream
    {
        private readonly Stream _ioStream;

        public NamedPipesStream(Stream ioStream)
        {
            _ioStream = ioStream ?? throw new ArgumentNullException(nameof(ioStream));
        }

        public object ReadData()
        {
            var lenBuf = new byte[4];
            ReadExactly(lenBuf, 0, 4);
            // BitConverter uses the machine's byte order, as GetBytes in SendData does; on
            // little-endian a 300-byte payload is prefixed 2C 01 00 00.
            int len = BitConverter.ToInt32(lenBuf, 0);
            if (len < 0)
                throw new InvalidDataException("Negative payload size on pipe.");

            IFormatter formatter = new BinaryFormatter();
            // Set before Deserialize so every type named in the payload, nested ones included,
            // passes through the check.
            formatter.Binder = new ContractTypesBinder();
            using (var ms = new MemoryStream())
            {
                ReadInto(ms, len);
                // Rewind after copying, or Deserialize would start at the end and find nothing.
                ms.Position = 0;
                return formatter.Deserialize(ms);
            }
        }

        // Buffers the payload as it arrives instead of allocating the announced size up front.
        private void ReadInto(Stream destination, int count)
        {
            // Chunk buffer is capped at 81920 bytes; a count of 200000 is read as 81920, 81920,
            // then 36160. A count of 0 skips the loop.
            var buf = new byte[Math.Min(count, 81920)];
            int remaining = count;
            while (remaining > 0)
            {
                int chunk = Math.Min(remaining, buf.Length);
                ReadExactly(buf, 0, chunk);
                destination.Write(buf, 0, chunk);
                remaining -= chunk;
            }
        }

        /// <summary>
        /// Serializing to memory first gives the exact length for the prefix; type checking happens
        /// only on the reading side.
        /// </summary>
        public void SendData(object obj)
        {
            IFormatter formatter = new BinaryFormatter();
            byte[] payload;
            using (var ms = new MemoryStream())
            {
                formatter.Serialize(ms, obj);
                payload = ms.ToArray();
            }
            byte[] lenBuf = BitConverter.GetBytes(payload.Length);
            _ioStream.Write(lenBuf, 0, lenBuf.Length);
            _ioStream.Write(payload, 0, payload.Length);
            _ioStream.Flush();
        }

        private void ReadExactly(byte[] buf, int offset, int count)
        {
            int total = 0;
            while (total < count)
            {
                // Read may return fewer bytes than asked, so the loop continues; 0 means the other
                // end closed mid-message.
                int n = _ioStream.Read(buf, offset + total, count - total);
                if (n <= 0)
                    throw new EndOfStreamException("Pipe closed before full message was read.");
                total += n;
            }
        }

        // Limits deserialization to the contract types, simple values and generic collections of them.
        private sealed class ContractTypesBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Resolves by assembly-qualified name without throwing, so an unknown type meets
                // the same rejection as a disallowed one.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsAllowed(type))
                    throw new SerializationException("Type not allowed on pipe: " + typeName);
                return type;
            }

            private static bool IsAllowed(Type type)
            {
                // Arrays are judged by element type, recursively, so ParameterDef[] and int[][]
                // pass.
                if (type.IsArray)
                    return IsAllowed(type.GetElementType());

                if (type.Assembly == typeof(NamedPipesStream).Assembly)
                    return true;

                if (type.IsPrimitive
                    || type == typeof(object)
                    || type == typeof(string)
                    || type == typeof(decimal)
                    || type == typeof(DateTime)
                    || type == typeof(DateTimeOffset)
                    || type == typeof(TimeSpan)
                    || type == typeof(Guid)
                    || type == typeof(DBNull)
                    // the comparer of a case-insensitive dictionary, as the ERP builds its value maps
                    || (typeof(StringComparer).IsAssignableFrom(type) && type.Assembly == typeof(object).Assembly))
                    return true;

                // Passes only when the definition is Nullable<> or from System.Collections.Generic
                // in the core library and every type argument passes; Dictionary<string,
                // ParameterValue> passes, List<Uri> fails.
                if (type.IsGenericType)
                {
                    Type definition = type.GetGenericTypeDefinition();
                    bool knownDefinition = definition == typeof(Nullable<>)
                        || (definition.Assembly == typeof(object).Assembly
                            && definition.Namespace == "System.Collections.Generic");
                    if (!knownDefinition)
                        return false;
                    foreach (Type argument in type.GetGenericArguments())
                    {
                        if (!IsAllowed(argument))
                            return false;
                    }
                    return true;
                }

                return false;
            }
        }
    }
}
