/*
 * Declares the P/Invoke surface of the native test library and the return codes it reports.
 * openTestEngine takes a port name and returns a UInt32 handle. Every other call except
 * radiotestCalcXtalOffset needs that handle, and closeTestEngine releases it, so those calls run
 * between the two. Results come back as int codes matched against eBCRET. Values read from the
 * chip come back through ref parameters and UInt16 arrays, which the runtime marshals as pointers
 * into caller memory. The class keeps no state of its own; callers hold the handle.
 */
using System;
using System.Runtime.InteropServices;

namespace BlueTest3
{
    /// <summary>
    /// The engine's return codes.
    /// </summary>
    public enum eBCRET
    {
        /// <summary>
        /// The extern calls return these as a plain int, so callers cast to compare, as in
        /// (int)eBCRET.BC_SUCCESS; the recorded calls show a successful call as = 1.
        /// </summary>
        BC_SUCCESS = 1,
        BC_ARG_ERR = 2
    }

    /// <summary>
    /// The binding to the TestEngine native library, which talks to the chip on the port it is
    /// opened on. Every call but openTestEngine and radiotestCalcXtalOffset takes its handle.
    /// </summary>
    public static class TestEngine
    {
        /// <summary>
        /// A single name so that every import below binds to the same native module, found through
        /// the normal DLL search order.
        /// </summary>
        const string Library = "TestEngine.dll";

        /// <summary>
        /// The port string is marshalled with the default character set; the tests expect a
        /// successful open to return a nonzero handle.
        /// </summary>
        [DllImport(Library)]
        public static extern UInt32 openTestEngine(string port);

        [DllImport(Library)]
        public static extern int closeTestEngine(UInt32 handle);

        /// <summary>
        /// ref parameters are passed by address, so the library writes the version straight into
        /// the caller's variable.
        /// </summary>
        [DllImport(Library)]
        public static extern int bccmdGetChipVersion(UInt32 handle, ref UInt16 version);

        [DllImport(Library)]
        public static extern int hqActivate(UInt32 handle);

        [DllImport(Library)]
        public static extern int hqDeactivate(UInt32 handle);

        [DllImport(Library)]
        public static extern int bccmdGetPio(UInt32 handle, ref UInt16 mask, ref UInt16 value);

        [DllImport(Library)]
        public static extern int bccmdSetPio(UInt32 handle, UInt16 mask, UInt16 value);

        /// <summary>
        /// errLines is written back as a bit mask of lines the library could not set; the window
        /// shows a nonzero mask as a failure.
        /// </summary>
        [DllImport(Library)]
        public static extern int bccmdMapPio32(UInt32 handle, UInt32 mask, UInt32 pios, ref UInt32 errLines);

        [DllImport(Library)]
        public static extern int bccmdGetPio32(UInt32 handle, ref UInt32 direction, ref UInt32 value);

        [DllImport(Library)]
        public static extern int bccmdSetPio32(UInt32 handle, UInt32 mask, UInt32 direction, UInt32 value, ref UInt32 errLines);

        [DllImport(Library)]
        public static extern int bccmdSetWarmReset(UInt32 handle, UInt32 timeout);

        /// <summary>
        /// data is marshalled as a pointer to its first element with no count of its own, so the
        /// array must hold at least length words; status is written back through ref.
        /// </summary>
        [DllImport(Library)]
        public static extern int psRead(UInt32 handle, UInt32 key, UInt16 store, UInt16 length, UInt16[] data, ref UInt16 status);

        [DllImport(Library)]
        public static extern int psReadXtalOffset(UInt32 handle, ref Int16 offset);

        [DllImport(Library)]
        public static extern int psWriteXtalOffset(UInt32 handle, Int16 offset);

        /// <summary>
        /// Pure computation on two frequencies, so it needs no handle; in the tests 2441 and
        /// 2441.01 give an offset of 4, and a zero frequency makes it fail.
        /// </summary>
        [DllImport(Library)]
        public static extern int radiotestCalcXtalOffset(double nominalFreq, double actualFreq, ref Int16 offset);

        [DllImport(Library)]
        public static extern int radiotestRadioStatusArray(UInt32 handle);

        /// <summary>
        /// Only the pointer to data crosses the boundary, so the caller must size the array for
        /// everything the library writes.
        /// </summary>
        [DllImport(Library)]
        public static extern int hqGetRadioStatusArray(UInt32 handle, UInt16[] data, int timeout);

        [DllImport(Library)]
        public static extern int radiotestSettle(UInt32 handle, UInt16 startChannel, UInt16 finishChannel);

        [DllImport(Library)]
        public static extern int radiotestDeepSleep(UInt32 handle);

        [DllImport(Library)]
        public static extern int radiotestCtsRtsLb(UInt32 handle);

        [DllImport(Library)]
        public static extern int radiotestPcmLb(UInt32 handle, UInt16 pcmMode);

        [DllImport(Library)]
        public static extern int radiotestPcmLbIf(UInt32 handle, UInt16 pcmMode, UInt16 pcmInterface);

        [DllImport(Library)]
        public static extern int radiotestPcmExtLb(UInt32 handle, UInt16 pcmMode);

        [DllImport(Library)]
        public static extern int radiotestPcmExtLbIf(UInt32 handle, UInt16 pcmMode, UInt16 pcmInterface);

        [DllImport(Library)]
        public static extern int radiotestPcmTone(UInt32 handle, UInt16 frequency, UInt16 amplitude, UInt16 dcOffset);

        [DllImport(Library)]
        public static extern int radiotestPcmToneIf(UInt32 handle, UInt16 frequency, UInt16 amplitude, UInt16 dcOffset, UInt16 pcmInterface);

        [DllImport(Library)]
        public static extern int radiotestPcmToneStereo(UInt32 handle, UInt16 frequency, UInt16 amplitude, UInt16 dcOffset, UInt16 channel);

        [DllImport(Library)]
        public static extern int radiotestPcmTimingIn(UInt32 handle, UInt16 pioOut, UInt16 pcmIn);

        [DllImport(Library)]
        public static extern int radiotestPcmTimingInIf(UInt32 handle, UInt16 pioOut, UInt16 pcmIn, UInt16 pcmInterface);

        [DllImport(Library)]
        public static extern int radiotestStereoCodecLB(UInt32 handle, UInt16 sampleRate, UInt16 route);

        [DllImport(Library)]
        public static extern int radiotestCfgPkt(UInt32 handle, UInt16 packetType, UInt16 packetSize);

        /// <summary>
        /// bitErrLimit is a full 32-bit value; the window builds it from two 16-bit entries, e.g.
        /// upper 24 and lower 27136 give 1600000. reset crosses as a single byte.
        /// </summary>
        [DllImport(Library)]
        public static extern int radiotestCfgBitError(UInt32 handle, UInt32 bitErrLimit, byte reset);

        /// <summary>
        /// The offset is signed, so a negative entry such as -3 reaches the library unchanged,
        /// unlike the UInt16 parameters, where -1 arrives as 65535.
        /// </summary>
        [DllImport(Library)]
        public static extern int radiotestCfgTxIf(UInt32 handle, Int16 offset);

        [DllImport(Library)]
        public static extern int radiotestCfgXtalFtrim(UInt32 handle, UInt16 trim);

        [DllImport(Library)]
        public static extern int radiotestCfgUapLap(UInt32 handle, UInt16 uap, UInt32 lap);

        [DllImport(Library)]
        public static extern int radiotestCfgIqTrim(UInt32 handle, UInt16 trim);

        [DllImport(Library)]
        public static extern int radiotestCfgTxTrim(UInt32 handle, UInt16 trim);

        [DllImport(Library)]
        public static extern int radiotestCfgLoLvl(UInt32 handle, UInt16 level);

        /// <summary>
        /// The channel list travels as a pointer with no length, so its size must match what the
        /// library reads; the window fills it from five entries.
        /// </summary>
        [DllImport(Library)]
        public static extern int radiotestCfgHoppingSeq(UInt32 handle, UInt16[] channels);

        [DllImport(Library)]
        public static extern int radiotestCfgTxPaAtten(UInt32 handle, UInt16 attenuation);
    }
}
