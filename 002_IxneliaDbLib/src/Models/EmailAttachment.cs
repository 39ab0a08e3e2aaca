/*
 * Email attachments come in two kinds behind the abstract EmailAttachment, which exposes only a
 * Name. One kind is a file on disk, named by the file-name part of its path. The other is a stored
 * File record, named by that record's Name.
 */
using System.IO;

namespace IxneliaDbLib.Models
{
    public class LocalFileAttachment : EmailAttachment
    {
        public LocalFileAttachment(string path)
        {
            this.Path = path;
        }

        public string Path { get; private set; }

        public override string Name
        {
            get
            {
                return System.IO.Path.GetFileName(this.Path);
            }
        }
    }

    public class DbFileAttachment : EmailAttachment
    {
        public DbFileAttachment(File file)
        {
            this.File = file;
        }

        public File File { get; private set; }

        public override string Name
        {
            get
            {
                return this.File.Name;
            }
        }
    }

    public abstract class EmailAttachment
    {
        public abstract string Name { get; }
    }
}
