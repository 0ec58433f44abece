/*
 * Standalone helpers for collection work: posting a form-encoded string and reading the reply as
 * UTF-8 text, downloading bytes with a 404 turned into null, building an Image from bytes, loading
 * HtmlAgilityPack documents from a URL or a string, and gathering elements by tag name. They share
 * no state. The document overload of FindHtmlNode hands each top-level node to the node overload,
 * which recurses and uses IsExistsHtmlNodeAttributeName to drop matches that carry excluded
 * attributes.
 */
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Text;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// 公共的采集处理方法集合（HtmlAgilityPack 解析HTML）
    /// 尽量处理成都公共组件来使用
    /// </summary>
    public class HtmlAgilityPackHelp
    {
        #region HttpWebRequest相关方法

        /// <summary>
        /// WebRequest方式发送Post请求
        /// </summary>
        /// <param name="urlPrefix">URL地址</param>
        /// <param name="requestParam">请求参数</param>
        /// <returns></returns>
        public string WebMethodPostData(string urlPrefix, string requestParam)
        {
            System.Net.WebRequest request = null;
            System.Net.WebResponse response = null;
            System.IO.Stream streamResponse = null;
            System.IO.Stream streamRequest = null;
            System.IO.StreamReader readerResponse = null;
            request = System.Net.WebRequest.Create(urlPrefix);
            // 500000 milliseconds is 500 seconds, covering both the connection and the response.
            request.Timeout = 500000;
            byte[] requestContents = System.Text.Encoding.GetEncoding("utf-8").GetBytes(requestParam);
            request.ContentType = "application/x-www-form-urlencoded";
            // The length is the byte count, not the character count: a=中 is 3 characters but 5
            // UTF-8 bytes.
            request.ContentLength = requestContents.Length;
            request.Method = "POST";
            // The body must be written and its stream closed before GetResponse is called.
            streamRequest = request.GetRequestStream();
            streamRequest.Write(requestContents, 0, requestContents.Length);
            streamRequest.Close();
            // A non-success status makes GetResponse throw a WebException, which this method does
            // not catch.
            response = request.GetResponse();
            streamResponse = response.GetResponseStream();
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("utf-8");
            readerResponse = new System.IO.StreamReader(streamResponse, encoding);
            char[] buffer = new char[2048];
            // Reads 2048-character chunks until Read returns 0 at the end of the body.
            int content = readerResponse.Read(buffer, 0, buffer.Length);
            System.Text.StringBuilder fullSource = new System.Text.StringBuilder();
            while (content > 0)
            {
                fullSource.Append(new string(buffer, 0, content));
                content = readerResponse.Read(buffer, 0, buffer.Length);
            }
            response.Close();
            GC.Collect();
            return fullSource.ToString();
        }

        #endregion

        #region 下载

        /// <summary>
        /// 字节数组转图片
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static Image GetImageByByte(Byte[] bytes)
        {
            Image image = null;
            if (bytes == null)
                return image;
            // The stream is left open: the image reads from it for as long as the image lives.
            System.IO.MemoryStream ms = new System.IO.MemoryStream(bytes);
            // The stream already holds the bytes from its constructor; this write puts the same
            // bytes over them and leaves the position at the end, so the reset below is needed
            // before reading.
            ms.Write(bytes, 0, bytes.Length);
            ms.Position = 0;
            // Bytes that are not an image make FromStream throw.
            image = Image.FromStream(ms, true);//重点
            return image;
        }

        /// <summary>
        /// 下载图片转byte[]
        /// </summary>
        /// <param name="urlPath">文件相对路径netPath</param>
        /// <returns></returns>
        public static Byte[] DownloadData(string urlPath)
        {
            // A null or empty URL returns null without a request.
            if (string.IsNullOrEmpty(urlPath))
                return null;
            WebClient client = new WebClient();
            // Removing the conditional headers asks for a full copy rather than a not-modified
            // reply.
            client.Headers.Remove(HttpRequestHeader.IfModifiedSince);
            client.Headers.Remove(HttpRequestHeader.IfNoneMatch);
            Byte[] buffer = null;
            try
            {
                buffer = client.DownloadData(urlPath);
                return buffer;
            }
            catch (WebException ex)
            {
                // Failures with no HTTP response, such as a timeout or a lookup failure, are
                // rethrown.
                HttpWebResponse res = ex.Response as HttpWebResponse;
                if (res == null)
                {
                    System.Diagnostics.Debug.Write(urlPath);
                    throw;
                }
                // Any HTTP status other than 404 is rethrown.
                if (res.StatusCode != HttpStatusCode.NotFound)
                {
                    System.Diagnostics.Debug.Write("status:" + urlPath);
                    throw;
                }
                System.Diagnostics.Debug.Write("returen:" + urlPath);
                // Buffer is still null here, so callers get null both for an empty URL and for a
                // 404.
                return buffer;
            }
            finally
            {
                client.Dispose();
            }
        }
        #endregion

        #region 采集
        /// <summary>
        /// HtmlAgilityPack  LoadHtmlUrl
        /// </summary>
        /// <param name="urlPath"></param>
        /// <returns></returns>
        public static HtmlDocument LoadHtmlUrl(string urlPath)
        {
            // HtmlWeb downloads the page and parses it in one call.
            HtmlWeb htmlWeb = new HtmlWeb();
            return htmlWeb.Load(urlPath);
        }

        /// <summary>
        /// HtmlAgilityPack  LoadHtmlDoc
        /// </summary>
        /// <param name="htmlFileOrData"></param>
        /// <returns></returns>
        public static HtmlDocument LoadHtmlDoc(string htmlFileOrData)
        {
            HtmlDocument htmlDoc = new HtmlDocument();
            htmlDoc.LoadHtml(htmlFileOrData);
            return htmlDoc;
        }
        #endregion

        #region 获取HTML元素

        /// <summary>
        /// 解析HTML  获到到HtmlNode列表
        /// </summary>
        /// <param name="hNode">HtmlNode节点信息</param>
        /// <param name="nodeName">节点名称</param>
        /// <param name="removeAttributeNames">要移除属性名集用'|'分割(例如"attribute1|attributeName2")</param>
        /// <returns>如果节点递归找到匹配的条件，则放到此列表中</returns>
        public static List<HtmlNode> FindHtmlNode(HtmlNode hNode, string nodeName, string removeAttributeNames)
        {
            List<HtmlNode> nodeList = new List<HtmlNode>();
            // Names are compared in lower case, so P and p match; a null nodeName throws here, as
            // only the document overload guards it.
            string nodeNameFind = nodeName.ToLower();
            List<string> nodeAttributeNames = new List<string>();
            if (!string.IsNullOrEmpty(removeAttributeNames))
            {
                // class|style gives the two names class and style.
                nodeAttributeNames = removeAttributeNames.Split('|').ToList();//分割
            }

            // Only the children of hNode are tested, never hNode itself. A matching node is taken
            // or skipped whole, and its descendants are not searched, so a p inside a matched p is
            // not returned.
            foreach (HtmlNode currentNode in hNode.ChildNodes)
            {
                //判断节点名
                string currentNodeName = currentNode.Name.ToLower();
                if (nodeNameFind == currentNodeName)
                {
                    #region 判断此属性集否有苏要移除的属性
                    bool isFind = false;
                    foreach (string attrName in nodeAttributeNames)//属性名
                    {
                        isFind = IsExistsHtmlNodeAttributeName(currentNode, attrName);
                        if (isFind)
                        {
                            break;
                        }
                    }
                    if (isFind)
                    {
                        // Skipping a match also skips its subtree, since matches are not recursed
                        // into.
                        continue;//如果子节点的属性中找到，则相应的节点跳过
                    }
                    #endregion

                    //找到放到列表中
                    nodeList.Add(currentNode);
                }
                else
                {
                    //递归调用
                    List<HtmlNode> nodeTempList = FindHtmlNode(currentNode, nodeName, removeAttributeNames);
                    if (nodeTempList.Count > 0)
                    {
                        nodeList.InsertRange(nodeList.Count, nodeTempList);
                    }
                }
            }
            return nodeList;
        }

        /// <summary>
        /// 解析HTML  获到到HtmlNode列表
        /// </summary>
        /// <param name="hDoc">HtmlDocument文档信息</param>
        /// <param name="nodeName">节点名称</param>
        /// <param name="removeAttributeNames">要移除属性名集用'|'分割(例如"attribute1|attributeName2")</param>
        /// <returns>如果节点递归找到匹配的条件，则放到此列表中</returns>
        public static List<HtmlNode> FindHtmlNode(HtmlDocument hDoc, string nodeName, string removeAttributeNames)
        {
            List<HtmlNode> nodeList = new List<HtmlNode>();
            // A null document or an empty name gives an empty list.
            if (hDoc == null || string.IsNullOrEmpty(nodeName))
                return nodeList;
            HtmlNode hNode = hDoc.DocumentNode;
            // Each top-level node goes to the node overload, which tests only its children, so
            // top-level nodes themselves are never matched.
            foreach (HtmlNode currentNode in hNode.ChildNodes)
            {
                List<HtmlNode> nodeTempList = FindHtmlNode(currentNode, nodeName, removeAttributeNames);
                if (nodeTempList.Count > 0)
                {
                    nodeList.InsertRange(nodeList.Count, nodeTempList);
                }
            }

            return nodeList;
        }

        /// <summary>
        /// 判断此节点是否有此属性名称
        /// </summary>
        /// <param name="hNode">HtmlNode节点信息</param>
        /// <param name="attributeName">属性名</param>
        /// <returns></returns>
        public static bool IsExistsHtmlNodeAttributeName(HtmlNode hNode, string attributeName)
        {
            bool isHasAttributeName = false;
            // Both names are trimmed and lower-cased, and the loop stops at the first match.
            string attrName = attributeName.Trim().ToLower();
            foreach (HtmlAttribute currentAtt in hNode.Attributes)//属性
            {
                string currentAttName = currentAtt.Name.Trim().ToLower();
                if (attrName == currentAttName)
                {
                    isHasAttributeName = true;
                    break;
                }
            }
            return isHasAttributeName;
        }

        #endregion
    }
}
