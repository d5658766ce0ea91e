using System;

namespace Tallalix.Foundation.IO.Compression
{

   /// <summary>
   /// Get the details when compression/decompression is running.
   /// </summary>
   public class CompressionStateEventArgs : EventArgs
   {
      /// <summary>
      /// Compressed Bytes in progress.
      /// </summary>
      public long CompressedBytes { get; set; }

      /// <summary>
      /// File size to compress completely.
      /// </summary>
      public long FileSize { get; set; }

      /// <summary>
      /// The progress message.
      /// </summary>
      public string Message { get; set; }

      /// <summary>
      /// The required amount of time.
      /// </summary>
      public TimeSpan CompressionTime { get; set; }

      /// <summary>
      /// Default constructor.
      /// </summary>
      public CompressionStateEventArgs()
      {
      }

      /// <summary>
      /// Constructor with parameters.
      /// </summary>
      /// <param name="compressedBytes">Compressed Bytes in progress.</param>
      /// <param name="fileSize">File size to compress completely.</param>
      /// <param name="message">The progress message.</param>
      /// <param name="compressionTime">The required amount of time.</param>
      public CompressionStateEventArgs(long compressedBytes, long fileSize, string message, TimeSpan compressionTime)
      {
         // No check ties CompressedBytes to FileSize. A caller that computes progress from these
         // must guard against FileSize being zero.
         this.CompressedBytes = compressedBytes;
         this.FileSize = fileSize;
         this.Message = message;
         this.CompressionTime = compressionTime;
      }
   }

}
