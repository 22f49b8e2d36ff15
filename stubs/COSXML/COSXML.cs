// Stand-in for Tencent Cloud's COS SDK (COSXML), which NuGet does not serve here. It holds only the
// members CAP_TencentYun calls and does their work on this machine: an object is the file
// <root>/<bucket>/<key>, the root being the folder named by the environment variable COSXML_ROOT
// (a folder under the temp folder when unset). Region and credentials are taken and not used.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading.Tasks;
using COSXML.Auth;
using COSXML.CosException;
using COSXML.Model;
using COSXML.Model.Object;
using COSXML.Model.Tag;

namespace COSXML
{
    public interface CosXml
    {
        bool DoesObjectExist(DoesObjectExistRequest request);

        DeleteObjectResult DeleteObject(DeleteObjectRequest request);
    }

    public class CosXmlServer : CosXml
    {
        public CosXmlServer(CosXmlConfig config, QCloudCredentialProvider credentialProvider)
        {
        }

        public bool DoesObjectExist(DoesObjectExistRequest request)
        {
            return File.Exists(ObjectStore.PathOf(request.Bucket, request.Key));
        }

        /// <summary>
        /// Deleting a missing object succeeds, as on the server.
        /// </summary>
        public DeleteObjectResult DeleteObject(DeleteObjectRequest request)
        {
            File.Delete(ObjectStore.PathOf(request.Bucket, request.Key));
            return new DeleteObjectResult("deleted " + request.Bucket + "/" + request.Key);
        }
    }

    public class CosXmlConfig
    {
        public class Builder
        {
            public Builder SetRegion(string region)
            {
                return this;
            }

            public CosXmlConfig Build()
            {
                return new CosXmlConfig();
            }
        }
    }

    internal static class ObjectStore
    {
        public static string Root
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("COSXML_ROOT");
                return string.IsNullOrEmpty(root) ? Path.Combine(Path.GetTempPath(), "cosxml") : root;
            }
        }

        public static string PathOf(string bucket, string key)
        {
            return Path.Combine(Root, bucket, key.TrimStart('/'));
        }

        /// <summary>
        /// Copies a file, making the target's folder, and gives the content's MD5 as the eTag.
        /// </summary>
        public static string Copy(string source, string target)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(target)));
            File.Copy(source, target, true);
            using (MD5 md5 = MD5.Create())
            using (FileStream stream = File.OpenRead(target))
            {
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", string.Empty).ToLowerInvariant();
            }
        }
    }
}

namespace COSXML.Auth
{
    public abstract class QCloudCredentialProvider
    {
    }

    public class DefaultQCloudCredentialProvider : QCloudCredentialProvider
    {
        public DefaultQCloudCredentialProvider(string secretId, string secretKey, long keyDurationSecond)
        {
        }
    }
}

namespace COSXML.CosException
{
    public class CosClientException : Exception
    {
        public CosClientException(string message)
            : base(message)
        {
        }
    }

    public class CosServerException : Exception
    {
        public CosServerException(string message)
            : base(message)
        {
        }

        public string GetInfo()
        {
            return Message;
        }
    }
}

namespace COSXML.Model
{
    public class CosResult
    {
        private readonly string info;

        public CosResult(string info)
        {
            this.info = info;
        }

        public string GetResultInfo()
        {
            return info;
        }
    }

    public abstract class CosRequest
    {
        protected CosRequest(string bucket, string key)
        {
            Bucket = bucket;
            Key = key;
        }

        public string Bucket { get; private set; }

        public string Key { get; private set; }
    }
}

namespace COSXML.Model.Object
{
    public class DoesObjectExistRequest : CosRequest
    {
        public DoesObjectExistRequest(string bucket, string key)
            : base(bucket, key)
        {
        }
    }

    public class DeleteObjectRequest : CosRequest
    {
        public DeleteObjectRequest(string bucket, string key)
            : base(bucket, key)
        {
        }
    }

    public class DeleteObjectResult : CosResult
    {
        public DeleteObjectResult(string info)
            : base(info)
        {
        }
    }
}

namespace COSXML.Model.Tag
{
    public class CopySourceStruct
    {
        /// <summary>
        /// The appid and region arguments are dropped here, unlike the SDK, which builds the copy
        /// source's host from them; this stub finds a source by its bucket and key alone.
        /// </summary>
        public CopySourceStruct(string appid, string bucket, string region, string key)
        {
            Bucket = bucket;
            Key = key;
        }

        public string Bucket { get; private set; }

        public string Key { get; private set; }
    }
}

namespace COSXML.Transfer
{
    /// <summary>
    /// Sizes for multipart transfers. Every transfer here is one file copy, so they are only kept.
    /// </summary>
    public class TransferConfig
    {
        public long DivisionForUpload { get; set; }

        public long SliceSizeForUpload { get; set; }

        public long DdivisionForCopy { get; set; }

        public long SliceSizeForCopy { get; set; }
    }

    public class TransferResult : CosResult
    {
        public TransferResult(string info, string eTag)
            : base(info)
        {
            this.eTag = eTag;
        }

        public string eTag;
    }

    public class COSXMLUploadTask : CosRequest
    {
        public COSXMLUploadTask(string bucket, string key)
            : base(bucket, key)
        {
        }

        public string SrcPath { get; private set; }

        public void SetSrcPath(string srcPath)
        {
            SrcPath = srcPath;
        }

        public class UploadTaskResult : TransferResult
        {
            public UploadTaskResult(string info, string eTag)
                : base(info, eTag)
            {
            }
        }
    }

    public class COSXMLDownloadTask : CosRequest
    {
        public COSXMLDownloadTask(string bucket, string key, string localDir, string localFileName)
            : base(bucket, key)
        {
            LocalPath = Path.Combine(localDir, localFileName);
        }

        public string LocalPath { get; private set; }

        public class DownloadTaskResult : TransferResult
        {
            public DownloadTaskResult(string info, string eTag)
                : base(info, eTag)
            {
            }
        }
    }

    public class COSXMLCopyTask : CosRequest
    {
        public COSXMLCopyTask(string bucket, string key, CopySourceStruct copySource)
            : base(bucket, key)
        {
            CopySource = copySource;
        }

        public CopySourceStruct CopySource { get; private set; }
    }

    public class TransferManager
    {
        /// <summary>
        /// The client passed in is ignored here, unlike the SDK, which sends every transfer through
        /// it; in this stub each transfer goes straight to ObjectStore.
        /// </summary>
        public TransferManager(CosXml cosXml, TransferConfig transferConfig)
        {
        }

        /// <summary>
        /// A missing source file is the client's fault: CosClientException.
        /// </summary>
        public Task<COSXMLUploadTask.UploadTaskResult> UploadAsync(COSXMLUploadTask task)
        {
            return Task.Run(() =>
            {
                if (!File.Exists(task.SrcPath))
                {
                    throw new CosClientException("source file not found: " + task.SrcPath);
                }

                string eTag = ObjectStore.Copy(task.SrcPath, ObjectStore.PathOf(task.Bucket, task.Key));
                return new COSXMLUploadTask.UploadTaskResult("uploaded " + task.Bucket + "/" + task.Key, eTag);
            });
        }

        public Task<COSXMLDownloadTask.DownloadTaskResult> DownloadAsync(COSXMLDownloadTask task)
        {
            return Task.Run(() =>
            {
                string eTag = ObjectStore.Copy(ExistingObject(task.Bucket, task.Key), task.LocalPath);
                return new COSXMLDownloadTask.DownloadTaskResult("downloaded " + task.Bucket + "/" + task.Key, eTag);
            });
        }

        public Task<TransferResult> CopyAsync(COSXMLCopyTask task)
        {
            return Task.Run(() =>
            {
                string source = ExistingObject(task.CopySource.Bucket, task.CopySource.Key);
                string eTag = ObjectStore.Copy(source, ObjectStore.PathOf(task.Bucket, task.Key));
                return new TransferResult("copied to " + task.Bucket + "/" + task.Key, eTag);
            });
        }

        /// <summary>
        /// A missing object is the server's answer: CosServerException.
        /// </summary>
        private static string ExistingObject(string bucket, string key)
        {
            string path = ObjectStore.PathOf(bucket, key);
            if (!File.Exists(path))
            {
                throw new CosServerException("NoSuchKey: the object " + bucket + "/" + key + " does not exist");
            }

            return path;
        }
    }
}
