/*
 * Works with a Tencent Cloud COS bucket through the COSXML SDK to upload, download, check and move
 * objects. The constructor builds one CosXml client from the static region and credential fields,
 * and every method reuses it. Each transfer builds its own TransferManager with its own part
 * sizes. Upload, download and move write the SDK result info to the console and rethrow errors,
 * while the existence check turns both outcome and errors into Chinese text.
 */
using COSXML;
using COSXML.Auth;
using COSXML.CosException;
using COSXML.Model.Object;
using COSXML.Transfer;
using System;

namespace Capful.Code
{
    public class CAP_TencentYun
    {
        /// <summary>
        /// Built once per instance in the constructor, and every request in this class goes through
        /// it.
        /// </summary>
        CosXml cosXml;

        public CAP_TencentYun()
        {
            // Static fields are initialised before the first instance is created, so Region,
            // SecretId and SecretKey already hold their values here.
            CosXmlConfig config = new CosXmlConfig.Builder()
               .SetRegion(Region)
               .Build();
            string secretId = SecretId;
            string secretKey = SecretKey;
            // Credential lifetime in seconds that the provider uses when signing requests: 600 is
            // 10 minutes.
            long durationSecond = 600;
            QCloudCredentialProvider cosCredentialProvider = new DefaultQCloudCredentialProvider(
                secretId, secretKey, durationSecond);

            cosXml = new CosXmlServer(config, cosCredentialProvider);
        }
        /// <summary>
        /// 存储桶APPID
        /// </summary>
        public static readonly string Appid = "<APPID>";
        /// <summary>
        /// 存储桶所属区域
        /// </summary>
        public static readonly string Region = "ap-beijing";
        /// <summary>
        /// 存储桶密钥ID
        /// </summary>
        public static readonly string SecretId = "<SECRET_ID>";
        /// <summary>
        /// 存储桶密钥
        /// </summary>
        public static readonly string SecretKey = "<SECRET_KEY>";

        /// <summary>
        /// The bucket that every request in this class targets, including the copy source in
        /// MoveObject.
        /// </summary>
        public static readonly string Bucket = "<BUCKET_NAME>";

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="cosPath">要把文件放在云端的路径</param>
        /// <param name="srcPath">实际文件位置路径</param>
        /// <returns></returns>
        public async System.Threading.Tasks.Task UploadFile(string cosPath, string srcPath)
        {
            TransferConfig transferConfig = new TransferConfig();
            // 10 MiB is 10,485,760 bytes. Larger files go up as a multipart upload in 2 MiB
            // slices, so a 25 MiB file is sent in 13 parts.
            transferConfig.DivisionForUpload = 10 * 1024 * 1024;
            transferConfig.SliceSizeForUpload = 2 * 1024 * 1024;
            var transferManager = new TransferManager(cosXml, transferConfig);

            COSXMLUploadTask uploadTask = new COSXMLUploadTask(Bucket, cosPath);
            uploadTask.SetSrcPath(srcPath);

            try
            {
                // Awaited so that failures surface here; they are logged and then rethrown to the
                // caller.
                COSXMLUploadTask.UploadTaskResult result = await transferManager.UploadAsync(uploadTask);

                Console.WriteLine(result.GetResultInfo());

                string eTag = result.eTag;
            }
            catch (Exception ex)
            {
                Console.WriteLine("CosException: " + ex);
                throw;
            }

        }
        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="cosPath">文件在存储桶里头的路径</param>
        /// <param name="localDir">要把文件下载到哪里（文件夹路径）</param>
        /// <param name="localFileName">要把文件下载到哪里命名为什么的文件路径</param>
        /// <returns></returns>
        public async System.Threading.Tasks.Task Download(string cosPath, string localDir, string localFileName)
        {
            TransferConfig transferConfig = new TransferConfig();
            transferConfig.DdivisionForCopy = 5 * 1024 * 1024;
            transferConfig.SliceSizeForCopy = 2 * 1024 * 1024;
            var transferManager = new TransferManager(cosXml, transferConfig);

            // The object is saved in localDir under the name localFileName.
            COSXMLDownloadTask downloadTask = new COSXMLDownloadTask(Bucket, cosPath, localDir, localFileName);
            try
            {
                // Only CosClientException and CosServerException are logged; any other exception
                // passes through without a log line.
                COSXMLDownloadTask.DownloadTaskResult result = await transferManager.DownloadAsync(downloadTask);
                Console.WriteLine(result.GetResultInfo());
                string eTag = result.eTag;
            }
            catch (CosClientException e)
            {
                Console.WriteLine("CosClientException: " + e);
                throw;
            }
            catch (CosServerException e)
            {
                Console.WriteLine("CosServerException: " + e.GetInfo());
                throw;
            }
        }
        /// <summary>
        /// 检查文件是否存在（返回检查结果文本）
        /// </summary>
        /// <param name="key">对象在存储桶里的路径</param>
        public string DoesObjectExist(string key)
        {
            // The result is display text, not a bool, so callers must compare against the exact
            // strings. COS errors also come back as text rather than as exceptions.
            try
            {
                DoesObjectExistRequest request = new DoesObjectExistRequest(CAP_TencentYun.Bucket, key);
                bool isExist = cosXml.DoesObjectExist(request);
                return isExist ? "对象存在" : "对象不存在";
            }
            catch (CosClientException clientEx)
            {
                return string.Format("文件存在性 出错啦 {0}", clientEx);
            }
            catch (CosServerException serverEx)
            {
                return "文件存在性 出错啦 " + serverEx.GetInfo();
            }
        }
        /// <summary>
        /// 移动对象
        /// </summary>
        /// <param name="sourceObject">原对象路径 带文件名的那种</param>
        /// <param name="key">移动后的路径 带文件名</param>
        /// <returns></returns>
        public async System.Threading.Tasks.Task MoveObject(string sourceObject, string key)
        {
            TransferConfig transferConfig = new TransferConfig();
            transferConfig.DdivisionForCopy = 5 * 1024 * 1024;
            transferConfig.SliceSizeForCopy = 2 * 1024 * 1024;
            var transferManager = new TransferManager(cosXml, transferConfig);

            // The copy source points into this same bucket, so the move stays inside one bucket,
            // from sourceObject to key.
            COSXML.Model.Tag.CopySourceStruct copySource = new COSXML.Model.Tag.CopySourceStruct(
                     CAP_TencentYun.Appid, CAP_TencentYun.Bucket, CAP_TencentYun.Region, sourceObject);

            COSXMLCopyTask copyTask = new COSXMLCopyTask(CAP_TencentYun.Bucket, key, copySource);
            try
            {
                var result = await transferManager.CopyAsync(copyTask);
                Console.WriteLine(result.GetResultInfo());
                // The delete runs only after the copy has succeeded. If the delete then fails, the
                // object exists at both paths and the exception is rethrown.
                DeleteObjectRequest deleteRequest = new DeleteObjectRequest(CAP_TencentYun.Bucket, sourceObject);
                //执行请求
                DeleteObjectResult result2 = cosXml.DeleteObject(deleteRequest);
                //请求成功
                Console.WriteLine(result2.GetResultInfo());
            }
            catch (Exception exception)
            {
                Console.WriteLine("CosException: " + exception);
                throw;
            };
        }
    }
}
