// Stand-in for the 7-Zip LZMA SDK's CoderPropID: the names of the properties set on an encoder or decoder.
namespace AlleTo.Utils.Compression.SevenZip
{
    /// <summary>Passed, each with its value, to ISetCoderProperties.SetCoderProperties.</summary>
    public enum CoderPropID
    {
        DefaultProp = 0,
        DictionarySize,
        UsedMemorySize,
        Order,
        BlockSize,
        PosStateBits,
        LitContextBits,
        LitPosBits,
        NumFastBytes,
        MatchFinder,
        MatchFinderCycles,
        NumPasses,
        Algorithm,
        NumThreads,
        EndMarker,
    }
}
