using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.IO;
using System.IO.Compression;
using System.Linq;


namespace QuaveNix.Data
{
    /// <summary>
    /// Both this class and EFileAttachmentData map to the same table, sharing RecordNumber as the
    /// key. Attachment rows can load without their bytes, which are read only when Data is
    /// accessed.
    /// </summary>
    [Table(TableName)]
    public class EFileAttachment
    {
        /// <summary>
        /// EFileAttachmentData uses this constant for its [Table] attribute. Renaming it moves both
        /// classes together.
        /// </summary>
        public const string TableName = "EFileAttachments";

        /// <summary>
        /// Key to the attachment.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int RecordNumber { get; set; }

        /// <summary>
        /// Key to the EFile associated with this attachment. This is a foreign key for the table "EFiles" in the Magnetic Media db.
        /// </summary>
        [Index]
        public int? EFileActivityRecordNumber { get; set; }

        /// <summary>
        /// Key to the EFilePayer (not the payer) associated with this attachment. This is a foreign key for the table "EFilePayers" in the Magnetic Media db.
        /// </summary>
        public int? EFilePayerRecordNumber { get; set; }

        /// <summary>
        /// The original filename of the file that this attachment represents.
        /// </summary>
        public string OriginalFilename { get; set; }

        /// <summary>
        /// Gets and sets the kind of the file.
        /// </summary>
        /// <example>1099 Data File</example>
        public string Kind { get; set; }

        /// <summary>
        /// Gets the EFile associated with this attachment using EFileActivityRecordNumber as the foreign key.
        /// </summary>
        [ForeignKey("EFileActivityRecordNumber")]
        public virtual EFile EFile { get; set; }

        /// <summary>
        /// Gets the EFilePayer associated with this attachment using EFilePayerRecordNumber as the foreign key.
        /// </summary>
        [ForeignKey("EFilePayerRecordNumber")]
        public virtual EFilePayer EFilePayer { get; set; }

        /// <summary>
        /// Gets or sets the bytes that make up this attachment.
        /// </summary>
        [ForeignKey("RecordNumber")]
        public virtual EFileAttachmentData Data { get; set; }

        /// <summary>
        /// Saves the bytes that make up this attachment to the given file.
        /// </summary>
        /// <param name="filename">The path of the file to save the attachment bytes to.</param>
        public void Save(string filename) {
            // A missing Data is created on first use, so callers never see a null Data after this
            // call.
            if (Data == null) Data = new EFileAttachmentData();
            Data.Save(filename);
        }

        /// <summary>
        /// Writes the uncompressed bytes to the stream and leaves the stream open. The caller owns
        /// it.
        /// </summary>
        public void Save(Stream stream) {
            if (Data == null) Data = new EFileAttachmentData();
            Data.Save(stream);
        }

        /// <summary>
        /// Loads the bytes that make up this attachment from the given file.
        /// Note: this method does not save the file once the data is loaded.
        /// </summary>
        /// <param name="filename">The path of the file to load the attachment bytes from.</param>
        public long Load(string filename) {
            if (Data == null) Data = new EFileAttachmentData();
            return Data.Load(filename);
        }

        /// <summary>
        /// Returns the uncompressed length of the stream, not the stored compressed size.
        /// </summary>
        public long Load(Stream stream) {
            if (Data == null) Data = new EFileAttachmentData();
            return Data.Load(stream);
        }
    }


    /// <summary>
    /// Same table as EFileAttachment, so RecordNumber here equals the owning attachment's
    /// RecordNumber.
    /// </summary>
    [Table(EFileAttachment.TableName)]
    public class EFileAttachmentData
    {
        /// <summary>
        /// Key to this attachment data object.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int RecordNumber { get; set; }

        /// <summary>
        /// Bytes (stored in a compressed GZip format)
        /// </summary>
        public byte[]        Data { get; set; }

        /// <summary>
        /// The EFileAttachment associated with this datablob.
        /// </summary>
        public virtual EFileAttachment Attachment { get; set; }

        /// <summary>
        /// Returns the attachment data as a byte array.
        /// </summary>
        /// <returns>Returns the attachment data as a byte array.</returns>
        public byte[] ToArray()
        {
            // The result is the decompressed content, not the stored GZip bytes.
            using (var s = new MemoryStream())
            {
                Save(s);
                return s.ToArray();
            }
        }

        /// <summary>
        /// Saves the bytes that make up this attachment to the given file.
        /// </summary>
        /// <param name="filename">The path of the file to save the attachment bytes to.</param>
        public void Save(string filename)
        {
            // FileMode.Create overwrites an existing file at this path.
            using (var s = new FileStream(filename, FileMode.Create))
            {
                Save(s);
            }
        }

        /// <summary>
        /// Decompresses the stored bytes into the stream. If they are not valid GZip, the catch
        /// writes them out unchanged instead.
        /// </summary>
        public void Save(Stream stream)
        {
            if (Data == null) return;
            using (var s = new MemoryStream(Data))
            {
                try
                {
                    // This GZipStream does not set leaveOpen, so disposing it also disposes the
                    // MemoryStream. The catch still reads Data, not that stream.
                    using (var z = new GZipStream(s, CompressionMode.Decompress))
                    {
                        z.CopyTo(stream);
                    }
                }
                catch {
                    stream.Write(Data, 0, Data.Length);
                }
            }
        }

        /// <summary>
        /// Loads the bytes that make up this attachment from the given file.
        /// Note: this method does not save the file once the data is loaded.
        /// </summary>
        /// <param name="filename">The path of the file to load the attachment bytes from.</param>
        public long Load(string filename)
        {
            // FileMode.Open throws if the file does not exist.
            using (FileStream s = new FileStream(filename, FileMode.Open))
            {
                return Load(s);
            }
        }

        /// <summary>
        /// Sets the data of this attachment to be the compressed contents of the stream.
        /// </summary>
        /// <param name="stream">The contents of the file that this attachment is for.</param>
        public long Load(Stream stream) {
            // Rewinds first, so the whole stream is compressed whatever its current position. The
            // stream must be seekable.
            stream.Position = 0;
            using (var s = new MemoryStream())
            {
                // leaveOpen is true so the MemoryStream survives disposal of the GZipStream. The
                // GZip footer is written only on that disposal, so the bytes are copied out after
                // this block.
                using (var z = new GZipStream(s, CompressionLevel.Optimal, true))
                {
                    stream.CopyTo(z);
                }
                s.Position = 0;
                byte[] bytes = new byte[s.Length];
                s.Read(bytes, 0, bytes.Length);
                Data = bytes;
            }
            // Reports the uncompressed size. For example, a 10,000-byte file returns 10,000 even
            // if Data holds 2,000 compressed bytes.
            return stream.Length;
        }
    }
}
