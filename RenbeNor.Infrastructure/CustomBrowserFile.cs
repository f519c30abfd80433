/*
 * Presents an in-memory byte array as an IBrowserFile, so code expecting an uploaded file can take
 * bytes from anywhere; Name and ContentType come from the constructor and Size from the array
 * length.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.Forms;

public class CustomBrowserFile(byte[] bytes, string fileName, string contentType) : IBrowserFile
{
    private readonly byte[] _bytes = bytes;
    private readonly string _fileName = fileName;
    private readonly string _contentType = contentType;

    public string Name => _fileName;

    public long Size => _bytes.Length;

    public string ContentType => _contentType;

    public DateTimeOffset LastModified => DateTimeOffset.UtcNow;

    /// <summary>
    /// Each call returns a new stream over the same array, positioned at the start.
    /// </summary>
    public Task<Stream> OpenReadStream(long maxAllowedSize = 0, CancellationToken cancellationToken = default)
    {
        return Task.FromResult<Stream>(new MemoryStream(_bytes));
    }

    /// <summary>
    /// Calls made through IBrowserFile reach this synchronous version; the Task-returning method
    /// above is seen only on the concrete type.
    /// </summary>
    Stream IBrowserFile.OpenReadStream(long maxAllowedSize, CancellationToken cancellationToken)
    {
        return new MemoryStream(_bytes);
    }
}
