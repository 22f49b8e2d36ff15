/*
 * Static HTTP helpers plus two data classes. CAP_Web fetches pages, checks connectivity, sends
 * JSON POST and query-string GET calls, and builds QQ nickname and avatar lookups, mostly
 * returning empty or fixed text instead of throwing. CAP_Web_DataHandling collects fields in a
 * sorted dictionary, joins them into a key=value& string and signs that string with MD5 plus a
 * caller key. CAP_Web_WxLoginData holds merchant, callback, type, code, key and sign values, and
 * three of its field names match keys that ToUrl leaves out of the signed string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;


using System.ServiceProcess;
using System.Security.Cryptography;

namespace Capful.Code
{
    //这个里面跟网络有关调用
    public static class CAP_Web
    {
        /// <summary>
        /// 访问指定网页获得其源码数据
        /// </summary>
        /// <param name="Webpage">需要访问获得数据的网址</param>
        /// <param name="Code">编码格式（例如说GB2312）</param>
        /// <returns>返回访问网页获得的数据（string类型）</returns>
        public static string GetWebInfo(string Webpage, Encoding Code)
        {
            try
            {
                // The bytes are decoded with the caller's encoding. Any failure returns an empty
                // string, which looks the same as an empty page.
                byte[] _Temp = new WebClient() { Credentials = CredentialCache.DefaultCredentials }.DownloadData(Webpage);   //定义byte类型的数组储存网页源码信息
                return Code.GetString(_Temp);
            }
            catch
            {
                return string.Empty;
            }
        }


        [System.Runtime.InteropServices.DllImport("wininet.dll")]
        extern static bool InternetGetConnectedState(out int flags, int reserved);
        /// <summary>
        /// 检查网络是否已连接
        /// </summary>
        /// <returns>返回检查结果</returns>
        public static bool IsConnected()
        {
            try
            {
                // Connectivity is judged by a full HTTP request to a fixed public site using the
                // default timeout. An error status from that site also gives false, because
                // GetResponse throws for it.
                System.Net.WebRequest webRequest = System.Net.WebRequest.Create("http://www.baidu.com/");   //创建“WebRequest”类的新实例

                try
                {
                    using (webRequest.GetResponse())
                    {
                        return true;
                    }
                }
                catch
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// post访问API
        /// </summary>
        /// <param name="postUri">访问地址</param>
        /// <param name="postData">输入数据</param>
        /// <returns>返回访问获得的数据</returns>
        public static string PostAPI(string postUri, string postData)
        {
            string result = string.Empty;
            try
            {
                // 10000 ms is a 10 second timeout. ContentLength has to be set before
                // GetRequestStream opens the body.
                System.Net.HttpWebRequest webRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(postUri);//创建“WebRequest”对象
                webRequest.Method = "POST";//访问方式
                webRequest.ContentType = "application/json";
                webRequest.Timeout = 10000;//超时时间请求
                // postData must already be JSON text; nothing is serialised here.
                byte[] data = Encoding.UTF8.GetBytes(postData);
                webRequest.ContentLength = data.Length;
                using (System.IO.Stream stream = webRequest.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                    stream.Close();
                }
                System.IO.StreamReader streamReader = new System.IO.StreamReader(((System.Net.HttpWebResponse)webRequest.GetResponse()).GetResponseStream(), System.Text.Encoding.UTF8);
                using (streamReader)
                {
                    result = streamReader.ReadToEnd();
                }
            }
            catch
            {
                
            }
            // Any failure, including an HTTP error status, returns the empty string, so an empty
            // body and a failed call look the same.
            return result;
        }


        /// <summary>
        /// get访问API
        /// </summary>
        /// <param name="postUri">访问地址（非完整地址）</param>
        /// <param name="postData">输入数据</param>
        /// <returns>返回访问获得的数据</returns>
        public static string GetAPI(string postUri,string postData)
        {
            string result = string.Empty;
            try
            {
                // postData must already be an encoded query string: base with "a=1&b=2" becomes
                // "base?a=1&b=2". An empty postData adds no "?".
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(((postUri) + (postData == string.Empty ? string.Empty : "?") + postData));
                webRequest.Method = "GET";
                webRequest.ContentType = "text/html;charset=UTF-8";

                System.IO.Stream s = ((System.Net.HttpWebResponse)webRequest.GetResponse()).GetResponseStream();
                System.IO.StreamReader sr = new System.IO.StreamReader(s, System.Text.Encoding.GetEncoding("UTF-8"));

                result = sr.ReadToEnd();
                sr.Close();
                s.Close();
            }
            catch (WebException e)
            {
                // An HTTP error status still carries a body, and that body becomes the result. A
                // WebException without a response, such as a timeout, leaves the empty string.
                // Exceptions of other types reach the caller.
                if (e.Response != null)
                {
                    var sr = new System.IO.StreamReader(e.Response.GetResponseStream());
                    result = sr.ReadToEnd();
                    sr.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// "根据QQ号码获得QQ昵称"
        /// </summary>
        /// <param name="QQ">QQ号码</param>
        /// <returns>返回指定QQ的昵称，获得失败返回提示文本</returns>
        public static string GetQQName(string QQ)
        {
            string result = string.Empty;
            try
            {
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create("https://r.qzone.qq.com/fcg-bin/cgi_get_score.fcg?mask=7&uins="+QQ+"&fupdate=1&clean=1&random=5252");
                webRequest.Method = "GET";
                webRequest.ContentType = "text/html;charset=UTF-8";

                System.IO.Stream s = ((System.Net.HttpWebResponse)webRequest.GetResponse()).GetResponseStream();
                System.IO.StreamReader sr = new System.IO.StreamReader(s, System.Text.Encoding.GetEncoding("UTF-8"));

                result = sr.ReadToEnd();
                sr.Close();
                s.Close();
                // MidStrEx gets the callback prefix and the next quote-comma as delimiters. A null
                // or empty result is replaced by the failure text, so a network error and an
                // unparsed reply give the same string.
                result = CAP_File.MidStrEx(result, "portraitCallBack({\"", "\",");//截取腾讯返回结果，留下昵称
                if(string.IsNullOrEmpty(result))
                {
                    result = "网络出SUB啦！昵称获得失败啦~";
                }

            }
            catch
            {
                result = "网络出SUB啦！昵称获得失败啦~";
            }
            return result;
        }

        /// <summary>
        /// 根据QQ号码获得QQ头像网址 大640x640 中40x40 小100x100
        /// </summary>
        /// <param name="QQ">QQ号码</param>
        /// <returns>返回指定QQ头像网址</returns>
        public static string GetQQIcon(string QQ)
        {
            try
            {
                // Always asks for size 640.
                return "https://q1.qlogo.cn/g?b=qq&nk=" + QQ + "&s=640"; //640x640 大尺寸
            }
            catch
            {
                return "http://localhost:10086/icon/icon.png";//本地的打开不了server服务的万用大QQ头像
            }
        }
        /// <summary>
        /// 根据QQ群号码获得QQ群头像网址
        /// </summary>
        /// <param name="QQGroup">QQ群号码</param>
        /// <returns>返回指定QQ群头像网址</returns>
        public static string GetQQGroupIcon(string QQGroup)
        {
            try
            {
                // The group number fills both path segments.
                return "https://p.qlogo.cn/gh/" + QQGroup + "/" + QQGroup + "/100";
            }
            catch
            {
                return "http://localhost:10086/icon/icon.png";//本地的打开不了server服务的万用大QQ头像
            }
        }
    }


    /// <summary>
    /// 访问Web有关的数据处理
    /// </summary>
    public class CAP_Web_DataHandling
    {
        /// <summary>
        /// Keys are ordered by the default string comparer, which is culture-sensitive. That order
        /// fixes the parameter order in ToUrl and therefore the signature.
        /// </summary>
        SortedDictionary<string, object> m_values = new SortedDictionary<string, object>();
        public CAP_Web_DataHandling()
        {

        }
        /// <summary>
        /// 设置某个字段的值
        /// </summary>
        /// <param name="key">字段名</param>
        /// <param name="value">字段值</param>
        public void SetValue(string key, object value)
        {
            // The indexer adds or overwrites, so the last value set for a key wins.
            m_values[key] = value;
        }
        /// <summary>
        /// 根据字段名获取某个字段的值
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public object GetValue(string key)
        {
            object o = null;
            // A missing key leaves o null, so absent fields and null-valued fields look the same.
            m_values.TryGetValue(key, out o);
            return o;
        }

        /// <summary>
        /// 判断某个字段是否已设置
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool IsSet(string key)
        {
            // Returns false both for missing keys and for keys stored with null.
            object o = null;
            m_values.TryGetValue(key, out o);
            if (null != o)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 格式化参数格式化成url参数格式
        /// </summary>
        /// <returns></returns>
        public string ToUrl()
        {
            string buff = "";
            foreach (KeyValuePair<string, object> pair in m_values)
            {
                if (pair.Value == null)
                {
                    continue;
                }
                // Skips empty-text values and the sign, callback_url and mch_id keys, and applies
                // no URL encoding. Example: {a=1, b="", c=3, sign=X} gives "a=1&c=3".
                if(pair.Key != "sign" && pair.Value.ToString() != "" && pair.Key!="callback_url"&& pair.Key != "mch_id")
                buff += pair.Key + "=" + pair.Value?.ToString() + "&";
            }
            // Trim removes the trailing separator left after the last pair.
            buff = buff.Trim('&');
            return buff;
        }
        /// <summary>
        /// 有值的值和key
        /// </summary>
        /// <returns></returns>
        public string ToUrlParams()
        {
            string buff = "";
            foreach (KeyValuePair<string, object> pair in m_values)
            {
                if (pair.Value == null)
                {
                    continue;
                }
                // Works like ToUrl but keeps sign, callback_url and mch_id.
                if (pair.Value.ToString() != "")
                    buff += pair.Key + "=" + pair.Value?.ToString() + "&";
            }
            buff = buff.Trim('&');
            return buff;
        }

        /// <summary>
        /// 返回所有的Key Value
        /// </summary>
        /// <returns></returns>
        public SortedDictionary<string, object> GetValues()
        {
            // Returns the live dictionary rather than a copy, so changes made through it alter
            // this object.
            return m_values;
        }

        /// <summary>
        /// 生成签名
        /// </summary>
        /// <returns></returns>
        public string MakeSign(string key)
        {
            //转url格式
            string str = ToUrl();
            //在string后加入API KEY
            str += "&key=" + key;
            //MD5加密
            var md5 = MD5.Create();
            // The input is the ToUrl string plus "&key=" and the key, such as "a=1&c=3&key=k";
            // with no fields it starts with "&key=". The 16-byte hash becomes 32 hex digits, which
            // are then uppercased.
            var bs = md5.ComputeHash(Encoding.UTF8.GetBytes(str));
            var sb = new StringBuilder();
            foreach (byte b in bs)
            {
                sb.Append(b.ToString("x2"));
            }
            //所有字符转为大写
            return sb.ToString().ToUpper();
        }
    }

    public class CAP_Web_WxLoginData
    {
        /// <summary>
        /// The parameterless constructor keeps these initial values, and the six-argument
        /// constructor overwrites all of them.
        /// </summary>
        string mch_id = "10001";
        string callback_url = string.Empty;
        string type = "wechat";
        string code;
        string key="<PAY_CHANNEL_KEY>";
        string sign;

        public CAP_Web_WxLoginData() { }
        public CAP_Web_WxLoginData(string mch_id, string callback_url, string type, string code, string key, string sign)
        {
            this.mch_id = mch_id;
            this.callback_url = callback_url;
            this.type = type;
            this.code = code;
            this.key = key;
            this.sign = sign;   
        }
        /// <summary>
        /// 商户ID
        /// </summary>
        public string MCH_ID { get { return mch_id; } set { mch_id = value; } }
        /// <summary>
        /// 回调地址
        /// </summary>
        public string Callback_Url { get { return callback_url; } set { callback_url = value; } }
        /// <summary>
        /// 支付类型
        /// </summary>
        public string Type { get { return type; } set { type = value; } }
        /// <summary>
        /// 响应码
        /// </summary>
        public string Code { get { return code; } set { code = value; } }
        /// <summary>
        /// 支付通道密钥
        /// </summary>
        public string Key { get { return key; } set { key = value; } }
        /// <summary>
        /// 校验摘要
        /// </summary>
        public string Sign { get { return sign; } set { sign = value; } }
    }
}
