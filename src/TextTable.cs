/*
 * Turns integer ids into strings held enciphered in an embedded resource, and caches the results.
 * DecodeString(int) answers from a concurrent cache. On a miss, the private overload takes a lock
 * on that cache and opens the resource once. It derives a base key from a seed, from the checksum
 * that ChecksumProvider computes over this assembly's identity, and from constants. It then seeks
 * to an offset derived from the id, reads a header and a length word, and deciphers the bytes. It
 * may also XOR them with the public key token, decompress them and decode them.
 * ResourceStreamReader does the raw little-endian reads.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

/// <summary>
/// Two holder types: one for an optional flag, and one that pairs a thread's work delegate with the
/// exception it raised.
/// </summary>
internal static class ThreadCaptureHolder
{
    private sealed class FlagCapture
    {
        public bool? Flag;
    }

    private sealed class ThreadCapture
    {
        public ThreadStart Work;

        public Exception Error;
    }
}

internal static partial class TextTable
{
    /// <summary>
    /// Set only when the resource declares one key for all entries; null means each entry supplies
    /// its own header.
    /// </summary>
    private static byte[] sharedKey;

    /// <summary>
    /// The executing assembly's public key token, or null when it has none.
    /// </summary>
    private static byte[] publicKeyToken;

    private static int seedAdjust;

    private static int mode;

    /// <summary>
    /// Open reader over the resource. It is null before first use and again after release.
    /// </summary>
    private static ResourceStreamReader reader;

    /// <summary>
    /// Per-entry header length, used when sharedKey is null; -1 means each entry stores its own
    /// length.
    /// </summary>
    private static short fixedKeyLength;

    /// <summary>
    /// Decoded strings by id. It is also the lock object that guards all reader and key state.
    /// </summary>
    private static ConcurrentDictionary<int, string> cache;

    private static int baseKey;

    private static k flags;

    [MethodImpl(MethodImplOptions.NoInlining)]
    static TextTable()
    {
        // Runs before any DecodeString call. It creates the cache, folds a constant into
        // seedAdjust, which the first setup consumes, and sets a bit in flags that setup tests.
        int key = 703371950;
        int key2 = key ^ 133676685;
        cache = new ConcurrentDictionary<int, string>();
        seedAdjust += ~-(-~~-(-~-~~(key + -258729849 ^ key2)));
        flags = (k)16 | flags;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string DecodeString(int id)
    {
        string value;
        // Lock-free fast path: a cached id returns at once, and a miss takes the locked path,
        // which caches its result.
        if (cache.TryGetValue(id, out value))
        {
            return value;
        }

        return DecodeString(id, true);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string DecodeString(int id, bool cacheResult)
    {
        int key = -1556735166;
        int key2 = key + -391505225;
        int mixedKey;
        string text = null;
        byte[] header;
        byte[] data;
        byte[] tokenKey;
        int length;
        int flagsValue;
        int currentMode;
        int expectedMode;
        int modeCheck;
        bool retry = false;

        // The loop repeats only for a redirect entry. On a repeat, another thread may already have
        // cached the new id, so the cache is checked before taking the lock again.
        while (true)
        {
            if (retry && cache.TryGetValue(id, out text))
            {
                return text;
            }

            // Setup, seeking and reading share one stream position, so every stream access sits
            // inside this lock. The deciphering after the loop works on local copies and runs
            // outside it.
            lock (cache)
            {
                // Setup runs on first use or after the reader was released; otherwise the else
                // branch starts from baseKey.
                if (reader == null)
                {
                    Assembly executing = Assembly.GetExecutingAssembly();
                    Assembly calling = Assembly.GetCallingAssembly();
                    mode |= 791593661 - key ^ key2;
                    Assembly source = executing;
                    StringBuilder builder = new StringBuilder();
                    int part = key + 145373880 - key2;
                    builder.Append((char)(part >> 16)).Append((char)part);
                    part = 1327313202 - key ^ key2;
                    builder.Append((char)(part >> 16)).Append((char)part);
                    part = -252916024 + key + key2;
                    builder.Append((char)part).Append((char)(part >> 16));
                    part = 1327182145 - key ^ key2;
                    builder.Append((char)(part >> 16)).Append((char)part);
                    part = 145439426 + key - key2;
                    builder.Append((char)part).Append((char)(part >> 16));
                    part = 1327116609 - key ^ key2;
                    builder.Append((char)(part >> 16)).Append((char)part);
                    // The resource name is built two characters at a time from computed ints, each
                    // pair taking the high or low half first as its Append calls dictate.
                    Stream stream = source.GetManifestResourceStream(builder.ToString());
                    reader = new ResourceStreamReader(stream);
                    // The first 16-bit value, once unmasked, chooses the key layout. A nonzero
                    // value is the length of one key shared by all entries. Zero means a second
                    // value follows that gives a fixed per-entry header length, where -1 makes
                    // each entry carry its own length.
                    short keyLength = (short)(reader.eb() ^ (short)~-(-~-~~-(-~~((key ^ -685140106) + key2))));
                    if (keyLength == 0)
                    {
                        fixedKeyLength = (short)(reader.eb() ^ (short)(-~-~-~~-~(-391477233 + key - key2)));
                    }
                    else
                    {
                        sharedKey = reader.ef(keyLength);
                    }

                    calling = executing;
                    AssemblyName assemblyName = GetAssemblyName(calling);
                    publicKeyToken = GetPublicKeyToken(assemblyName);
                    // seedAdjust is used once and reset to zero, so a setup that runs again after
                    // release starts from zero.
                    mixedKey = seedAdjust;
                    seedAdjust = 0;
                    // ComputeChecksum returns zero when its caller checks fail, and that zero is
                    // folded in like any other value, giving a different mixedKey and different
                    // offsets.
                    long checksum = ChecksumProvider.ComputeChecksum();
                    mixedKey ^= (int)(uint)checksum;
                    mixedKey ^= 554437846 ^ key ^ key2;
                    mixedKey ^= key + 1005779100 - key2;
                    int seed = mixedKey;
                    int accumulator = 0;
                    int folded = seed;
                    int enumeratorSeed = folded;
                    // The loop folds each enumerator item into folded. With the shown
                    // ThreadBoundEnumerator, IsReady returns false on the first call, so the body
                    // never runs and folded stays equal to seed. Flush in the finally block ends
                    // the enumerator either way.
                    d<int> enumerator = ((p<int>)new Iterators.ThreadBoundEnumerator(key ^ -685125307 ^ key2) { Seed = enumeratorSeed }).GetEnumerator();
                    try
                    {
                        while (((IHandle)enumerator).IsReady())
                        {
                            int item = enumerator.Current;
                            folded ^= accumulator - item << 2;
                            accumulator += folded >> 3;
                        }
                    }
                    finally
                    {
                        if (enumerator != null)
                        {
                            enumerator.Flush();
                        }
                    }

                    int foldedResult = folded;
                    int hashInput = foldedResult - (-1132642020 - key + key2) ^ (key ^ -1106764652 ^ key2);
                    mixedKey ^= (key ^ -685987717) + key2 + -~-~~-~-(-~~(key + -789991435 ^ key2));
                    int offset = (-391499932 + key - key2) * hashInput % (763204438 - key ^ key2);
                    mixedKey ^= -~-~~-(-~~((774289682 ^ key) - key2));
                    mixedKey += offset;
                    mode = mode & (key + -521556151 ^ key2) ^ (key ^ -685113399) + key2;
                    // baseKey keeps the finished key. Later calls start from it instead of running
                    // setup, and it unmasks per-entry headers.
                    baseKey = mixedKey;
                    if (((int)flags & ~-(-~~-~-~(-391505244 + key - key2))) == 0)
                    {
                        mode = 790018437 - key ^ key2;
                    }
                }
                else
                {
                    mixedKey = baseKey;
                }

                // When mode holds one particular value, every id returns the same fixed
                // three-character string, without touching the stream.
                if (mode == (685177585 ^ key) - key2)
                {
                    char[] placeholder = new char[3];
                    placeholder[0] = (char)(391505313 - key + key2);
                    placeholder[1] = '0';
                    placeholder[2] = (char)(key + -391505137 - key2);
                    return new string(placeholder);
                }

                // The stream offset is the id masked with mixedKey and two constants, so the same
                // id lands elsewhere when the key differs.
                int position = id ^ (key ^ -1654289535 ^ key2) ^ mixedKey;
                position ^= -2119006254 - key - key2;
                reader.bh().Position = position;
                // The header bytes are the shared key when one was read; otherwise each entry
                // begins with its own header at this offset.
                if (sharedKey != null)
                {
                    header = sharedKey;
                }
                else
                {
                    short headerLength;
                    if (fixedKeyLength == -1)
                    {
                        headerLength = (short)(reader.eb() ^ (key ^ -685121548) + key2 ^ position);
                    }
                    else
                    {
                        headerLength = fixedKeyLength;
                    }

                    if (headerLength == 0)
                    {
                        header = null;
                    }
                    else
                    {
                        header = reader.ef(headerLength);
                        // Per-entry headers are unmasked with baseKey's bytes in turn, low byte
                        // first. Index 0 uses bits 0 to 7, index 1 uses bits 8 to 15, and index 4
                        // wraps back to bits 0 to 7.
                        for (int index = 0; index != header.Length; index++)
                        {
                            header[index] ^= (byte)(baseKey >> ((3 & index) << 3));
                        }
                    }
                }

                // The 32-bit word after the header carries both the payload length and flag bits;
                // it is unmasked with the offset and mixedKey.
                length = reader.ec() ^ position ^ -~-~~-~-~-~(-1162051978 - key ^ key2) ^ mixedKey;
                // A marker value means the entry holds a 4-byte reference instead of text. Its
                // bytes, taken as [1], [3], [0], [2] from most to least significant and XORed with
                // a negated key value, form a new id, and the loop restarts with it.
                if (length == (685125301 ^ key) - key2)
                {
                    byte[] redirect = reader.ef(4);
                    id = 881022966 + key + key2 ^ mixedKey;
                    id = (redirect[2] | redirect[3] << 16 | redirect[0] << 8 | redirect[1] << 24) ^ -id;
                    retry = true;
                    continue;
                }

                expectedMode = 791599297 - key ^ key2;
                currentMode = mode;
                flagsValue = length;
                modeCheck = currentMode - 12;
                // Only the masked low bits are the byte count; flagsValue keeps the whole word for
                // the three flag tests below.
                length &= key + -521556284 + key2;
                data = reader.ef(length);
                tokenKey = publicKeyToken;
            }

            break;
        }

        // Three independent flag bits mark text stored one byte per char, a compressed payload,
        // and a result that stays out of the cache.
        bool isSingleByte = (flagsValue & 1326862651 - key - key2) != 0;
        bool isCompressed = (flagsValue & key + 1357491909 + key2) != 0;
        bool skipCache = (flagsValue & 1863733563 - key - key2) != 0;
        byte[] headerBytes = header;
        byte[] payload = data;
        byte[] keyBytes = headerBytes;
        // The header needs at least three bytes: byte 1 is the salt, and bytes 0 and 2 seed the
        // generator.
        byte salt = keyBytes[1];
        int payloadLength = payload.Length;
        // previous starts from the payload length and the salt. For example, length 5 and salt 0
        // give (11 + 5) ^ (7 + 0) = 16 ^ 7 = 23. It then takes each ciphertext byte in turn, so
        // every output byte depends on the byte before it.
        byte previous = (byte)(11 + payloadLength ^ 7 + salt);
        uint generator = (keyBytes[0] | (uint)keyBytes[2] << 8) + ((uint)previous << 3);
        ushort stream16 = 0;
        // The 32-bit linear congruential generator advances only on even indexes. Its high 16 bits
        // give two keystream bytes: the low byte at the even index and the high byte at the next
        // odd one.
        for (int index = 0; index < payloadLength; index = 1 + index)
        {
            if ((1 & index) == 0)
            {
                generator = generator * (uint)(key ^ 685075782 ^ key2) + (uint)(792522750 - key - key2);
                stream16 = (ushort)(generator >> 16);
            }

            byte streamByte = (byte)stream16;
            stream16 >>= 8;
            byte encrypted = payload[index];
            // Addition binds tighter than XOR, so the term is previous + 3. The payload is
            // overwritten in place.
            payload[index] = (byte)(salt ^ encrypted ^ previous + 3 ^ streamByte);
            previous = encrypted;
        }

        data = payload;
        // a != !b is true exactly when a equals b, so with a token present the extra pass runs
        // only when mode equals expectedMode.
        if (tokenKey != null != !(currentMode == expectedMode))
        {
            for (int index = 0; index < length; index = 1 + index)
            {
                // Each token byte, chosen by index mod 8, is rotated left by 3 bits within the
                // byte before the XOR; for example, 0x81 becomes 0x0C.
                byte tokenByte = tokenKey[7 & index];
                tokenByte = (byte)(tokenByte << 3 | tokenByte >> 5);
                data[index] = (byte)(data[index] ^ tokenByte);
            }
        }

        int textLength;
        byte[] textBytes;
        if (!isCompressed)
        {
            textLength = length;
            textBytes = data;
        }
        else
        {
            // A compressed payload starts with the output length in bytes [1], [0], [3], [2] from
            // most to least significant, and the compressed data follows at offset 4.
            textLength = data[2] | data[0] << 16 | data[3] << 8 | data[1] << 24;
            textBytes = new byte[textLength];
            Decompress(data, 4, textBytes);
        }

        // One-byte text maps each byte to the char with the same code; all other text is UTF-16
        // little-endian, two bytes per char.
        if (isSingleByte && modeCheck == expectedMode - 12)
        {
            char[] chars = new char[textLength];
            for (int index = 0; index < textLength; index++)
            {
                chars[index] = (char)textBytes[index];
            }

            text = new string(chars);
        }
        else
        {
            text = Encoding.Unicode.GetString(textBytes, 0, textBytes.Length);
        }

        // modeCheck is mixed and compared with the same mixing of expectedMode. On a mismatch, the
        // text is replaced by a number built from length, id and modeCheck and formatted with a
        // one-character format string.
        modeCheck += (-391505340 + key ^ key2) + (modeCheck & 3) << 5;
        if (modeCheck != expectedMode - 12 + ((key ^ -685125180) + key2 + (expectedMode - 12 & 3) << 5))
        {
            int fallback = length + id ^ 790928307 - key - key2 ^ modeCheck & -789990446 + key + key2;
            StringBuilder format = new StringBuilder();
            int formatChar = 789991827 - key - key2;
            format.Append((char)(byte)formatChar);
            text = fallback.ToString(format.ToString());
        }

        // Cached strings are interned, so repeated lookups share one instance. Once the cache
        // reaches a fixed count, the stream is closed and the keys are dropped; a later miss
        // rebuilds the reader through setup.
        if (!skipCache & cacheResult)
        {
            text = string.Intern(text);
            cache[id] = text;
            if (cache.Count == -789991654 + key + key2)
            {
                lock (cache)
                {
                    reader.ee();
                    reader = null;
                    sharedKey = null;
                    publicKeyToken = null;
                }
            }
        }

        return text;
    }

    /// <summary>
    /// Falls back to parsing FullName when GetName throws, so the token can still be read.
    /// </summary>
    private static AssemblyName GetAssemblyName(Assembly assembly)
    {
        try
        {
            return assembly.GetName();
        }
        catch
        {
            return new AssemblyName(assembly.FullName);
        }
    }

    /// <summary>
    /// An empty token becomes null, so callers handle an assembly without a token with a single
    /// null check.
    /// </summary>
    private static byte[] GetPublicKeyToken(AssemblyName assemblyName)
    {
        byte[] token = assemblyName.GetPublicKeyToken();
        if (token != null && token.Length == 0)
        {
            token = null;
        }

        return token;
    }

    /// <summary>
    /// Expands an LZ-style byte stream into target until target is full. A flag byte comes before
    /// each group of eight items: a clear bit copies one literal byte, and a set bit reads a
    /// two-byte back-reference.
    /// </summary>
    private static void Decompress(byte[] source, int offset, byte[] target)
    {
        int written = 0;
        // flagBit starts at 128, so the first shift reaches 256 and loads the first flag byte
        // before any item is read.
        int flagBit = 128;
        int flagByte = 0;
        int total = target.Length;
        while (written < total)
        {
            if ((flagBit <<= 1) == 256)
            {
                flagBit = 1;
                flagByte = source[offset++];
            }

            if ((flagByte & flagBit) != 0)
            {
                // The count is the top six bits plus 3, giving 3 to 66. The distance is the low
                // ten bits of the big-endian pair. For example, 0x0C 0x05 gives count 6 and
                // distance 5.
                int count = (source[offset] >> 2) + 3;
                int distance = (source[offset] << 8 | source[offset + 1]) & 1023;
                offset += 2;
                int from = written - distance;
                // A reference that points before the start of the output ends decompression, which
                // leaves the rest of target as zeros.
                if (from < 0)
                {
                    return;
                }

                // Copying one byte at a time lets a reference overlap its own output: distance 1
                // with count 4 repeats the last byte four times.
                while (--count >= 0 && written < total)
                {
                    target[written++] = target[from++];
                }
            }
            else
            {
                target[written++] = source[offset++];
            }
        }
    }

    private sealed partial class ResourceStreamReader
    {
        private Stream stream;

        private byte[] buffer;

        /// <summary>
        /// One 4-byte buffer serves both eb and ec, so calls must not overlap; every call in
        /// DecodeString happens under the cache lock.
        /// </summary>
        public ResourceStreamReader(Stream stream)
        {
            this.stream = stream;
            buffer = new byte[4];
        }

        /// <summary>
        /// Reads a 16-bit value, low byte first.
        /// </summary>
        internal short eb()
        {
            stream.Read(buffer, 0, 2);
            return (short)(buffer[0] | buffer[1] << 8);
        }

        /// <summary>
        /// Reads a 32-bit value, low byte first.
        /// </summary>
        internal int ec()
        {
            stream.Read(buffer, 0, 4);
            return buffer[0] | buffer[1] << 8 | buffer[2] << 16 | buffer[3] << 24;
        }

        /// <summary>
        /// Returns a new array of count bytes read from the current position.
        /// </summary>
        internal byte[] ef(int count)
        {
            byte[] bytes = new byte[count];
            stream.Read(bytes, 0, count);
            return bytes;
        }

        internal void ee()
        {
            stream.Close();
        }

        /// <summary>
        /// Exposes the stream so that DecodeString can seek to each entry's offset.
        /// </summary>
        internal Stream bh()
        {
            return stream;
        }
    }
}

/// <summary>
/// An empty enum used as a bit set: flags gets a bit in the static constructor, and setup tests it.
/// </summary>
internal enum k
{
}

/// <summary>
/// Plain integer XOR, addition and subtraction, which TokenHashSeed uses to combine metadata
/// tokens.
/// </summary>
internal static class w
{
    internal static int bv(int left, int right)
    {
        return left ^ right;
    }

    internal static int bw(int left, int right)
    {
        return left + right;
    }

    internal static int bx(int left, int right)
    {
        return left - right;
    }
}

internal static class ExpiryChecker
{
    private static bool IsExpired(bool report)
    {
        // The limit is parsed with the invariant culture and round-trip kind, so a date string
        // marked as UTC keeps that kind when compared with DateTime.UtcNow.
        DateTime expiry = DateTime.Parse(TextTable.DecodeString(1095355678), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        DateTime now = DateTime.UtcNow;
        if (now > expiry || now < expiry.AddDays(-12345670881.0))
        {
            string name = typeof(ExpiryChecker).Assembly.GetName().Name;
            string.Format(TextTable.DecodeString(1095353915), name);
            return true;
        }

        return true;
    }

    /// <summary>
    /// Both public entry points run the same private check and differ only in the flag they pass.
    /// </summary>
    public static bool IsExpired()
    {
        return IsExpired(false);
    }

    public static void ReportExpiry()
    {
        IsExpired(true);
    }
}

internal static partial class ChecksumProvider
{
    /// <summary>
    /// Holds the cached checksum, where zero means not yet computed; ComputeChecksum locks on it so
    /// only one thread computes it.
    /// </summary>
    private static ChecksumState state = new ChecksumState();

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static long ComputeChecksum()
    {
        // Returns zero instead of the real checksum unless the direct caller is in this assembly
        // and CheckCallerFrame accepts the stack.
        if (Assembly.GetCallingAssembly() != typeof(ChecksumProvider).Assembly || !HasTrustedCaller())
        {
            return 0L;
        }

        long checksum;
        lock (state)
        {
            checksum = state.bt();
            if (checksum == 0L)
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                List<byte> bytes = new List<byte>();
                AssemblyName assemblyName;
                try
                {
                    assemblyName = assembly.GetName();
                }
                catch
                {
                    assemblyName = new AssemblyName(assembly.FullName);
                }

                byte[] token = assemblyName.GetPublicKeyToken();
                if (token != null && token.Length == 0)
                {
                    token = null;
                }

                if (token != null)
                {
                    bytes.AddRange(token);
                }

                // The input bytes are the public key token if there is one, then the assembly name
                // as UTF-16, then this type's four metadata-token bytes interleaved with
                // SeedMarker's four.
                bytes.AddRange(Encoding.Unicode.GetBytes(assemblyName.Name));
                int typeToken = GetMetadataToken(typeof(ChecksumProvider));
                int seed = SeedMarker.bz();
                bytes.Add((byte)(typeToken >> 24));
                bytes.Add((byte)(seed >> 16));
                bytes.Add((byte)(typeToken >> 8));
                bytes.Add((byte)seed);
                bytes.Add((byte)(typeToken >> 16));
                bytes.Add((byte)(seed >> 8));
                bytes.Add((byte)typeToken);
                bytes.Add((byte)(seed >> 24));
                int count = bytes.Count;
                ulong hash = 0ul;
                // Each byte is added in and mixed by a shift-left add and a shift-right XOR, and
                // its list entry is then zeroed. Three final mixing steps and a fixed XOR give the
                // checksum, which state keeps for later calls.
                for (int index = 0; index != count; index++)
                {
                    hash += bytes[index];
                    hash += hash << 20;
                    hash ^= hash >> 12;
                    bytes[index] = 0;
                }

                hash += hash << 6;
                hash ^= hash >> 22;
                hash += hash << 30;
                checksum = (long)hash;
                checksum ^= -1063522370295953715L;
                state.bt(checksum);
            }
        }

        return checksum;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool HasTrustedCaller()
    {
        if (!CheckCallerFrame())
        {
            return false;
        }

        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool CheckCallerFrame()
    {
        StackTrace stackTrace = new StackTrace();
        // Frame 0 is CheckCallerFrame, frame 1 HasTrustedCaller and frame 2 ComputeChecksum, so
        // frame 3 is ComputeChecksum's caller. The NoInlining attributes keep this count stable,
        // and adding a method between them would shift the frame that is inspected.
        StackFrame frame = stackTrace.GetFrame(3);
        MethodBase method = frame == null ? null : frame.GetMethod();
        Type declaringType = method == null ? null : method.DeclaringType;
        // The caller's declaring type must exist, must not be RuntimeMethodHandle, and must belong
        // to this assembly; otherwise the check fails.
        if (declaringType == typeof(RuntimeMethodHandle))
        {
            return false;
        }

        if (declaringType == null)
        {
            return false;
        }

        if (declaringType.Assembly != typeof(ChecksumProvider).Assembly)
        {
            return false;
        }

        return true;
    }

    private static int GetMetadataToken(Type type)
    {
        return type.MetadataToken;
    }

    private sealed partial class ChecksumState
    {
        private int low;

        private int high;

        internal ChecksumState()
        {
            bt(0L);
        }

        internal long bt()
        {
            // The uint cast stops low's sign from filling the upper bits. For example, low -1 and
            // high 0 give 0xFFFFFFFF, not -1.
            return (long)high << 32 | (uint)low;
        }

        internal void bt(long value)
        {
            low = (int)value;
            high = (int)(value >> 32);
        }
    }

    private sealed class TokenHashSeed
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeHashSeed()
        {
            // Combines the metadata tokens of this type and three marker types with one constant,
            // through w's XOR, add and subtract.
            return w.bv(GetMetadataToken(typeof(TokenHashSeed)), w.bx(w.bw(GetMetadataToken(typeof(MetadataMarker)), GetMetadataToken(typeof(SeedMarker))), w.bx(GetMetadataToken(typeof(TypeMarker)) ^ unchecked(-~-~-~~-~-236850555), MetadataMarker.cd())));
        }
    }

    private sealed partial class SeedMarker
    {
        internal static int bz()
        {
            return GetMetadataToken(typeof(SeedMarker));
        }
    }

    private sealed class SpareMarker
    {
    }

    private sealed class TypeMarker
    {
    }

    private sealed class ReservedMarker
    {
    }

    private sealed partial class MetadataMarker
    {
        internal static int cd()
        {
            return GetMetadataToken(typeof(MetadataMarker));
        }
    }
}
