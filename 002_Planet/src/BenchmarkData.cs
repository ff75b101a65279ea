/// <summary>
/// Holds a timestamped byte buffer with its size. Only the constructor or subclasses set the
/// values, and the size is not checked against the buffer's length.
/// </summary>
public class BenchmarkData
{
    public byte[] Buffer
    {
        get;
        protected set;
    }

    public int BufferSize
    {
        get;
        protected set;
    }

    public long TimeStamp
    {
        get;
        protected set;
    }

    public BenchmarkData(long timeStamp, int bufferSize, byte[] buffer)
    {
        TimeStamp = timeStamp;
        BufferSize = bufferSize;
        Buffer = buffer;
    }
}
