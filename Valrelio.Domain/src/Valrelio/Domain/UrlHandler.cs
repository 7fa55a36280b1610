/*
 * Builds site-relative link paths for catalog and content entities, and provides small string
 * helpers for outbound URLs, picture paths and parameter HTML. GetUrl switches on the
 * LinkLocation, casts the generic argument to the entity type each case expects and assembles a
 * path. Every GetUrl result is lowercased at the end, and the article case fills its placeholders
 * through BuildUrl. The remaining methods are independent string transforms with no shared state.
 */
using Elasticsearch.Net;
using Valrelio.Entity;
using TALVARIO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;

namespace Valrelio.Domain
{
    public class UrlHandler
    {
        /// <summary>
        /// When t is not the type a case expects, the result is an empty string, except in
        /// ProductDetail, which yields "javascript:;". Unlisted locations also return "".
        /// </summary>
        public static string GetUrl<T>(T t, LinkLocation urlPath, string title = "", string parentCustomName = "")
        {
            string fullUrl = "";
            Dictionary<string, string> jsonObject = new Dictionary<string, string>();
            switch (urlPath)
            {
                case LinkLocation.SearchPart:
                    var key = t as string;
                    // HttpUtility.UrlEncode encodes spaces as '+' and other reserved characters as
                    // lowercase %xx escapes, so the final ToLower leaves the escapes intact.
                    fullUrl = "/search/"+HttpUtility.UrlEncode(key);
                    break;
                case LinkLocation.ProductDetail:
                    if (t is Product)
                    {
                        var p = t as Product;
                        if (p.ProductID.ToInt32() > 0)
                        {
                            // Removes every character that is not a Unicode letter or an ASCII
                            // digit. For example, MFG "Texas Inst.", PartNo "LM-317T" and ID 42
                            // become "TexasInst-LM317T-42", which ends as
                            // "/productdetail/texasinst-lm317t-42".
                            string PartNo = Regex.Replace(p.PartNo, "[^\\p{L}0-9]", "");
                            string MFG = Regex.Replace(p.MFG, "[^\\p{L}0-9]", "");
                            fullUrl = MFG + "-" + PartNo + "-" + p.ProductID.ToString();
                        }
                    }
                    else if (t is ProductEx)
                    {
                        var p = t as ProductEx;
                        if (p.ProductID.ToInt32() > 0)
                        {
                            string PartNo = Regex.Replace(p.PartNo, "[^\\p{L}0-9]", "");
                            string MFG = Regex.Replace(p.MFG, "[^\\p{L}0-9]", "");
                            fullUrl = MFG + "-" + PartNo + "-" + p.ProductID.ToString();
                        }
                    }
                    // An unmatched type or a non-positive ProductID leaves fullUrl empty, which
                    // produces the inert "javascript:;" link instead of a broken path.
                    fullUrl = fullUrl == "" ? "javascript:;" : "/productdetail/" + fullUrl;
                    break;
                case LinkLocation.ProductPDF:
                    {
                        if (t is Valrelio.Entity.PdfFile)
                        {
                            var p = t as Valrelio.Entity.PdfFile;
                            // The ProductID is turned into a Guid and formatted as 32 hex digits
                            // without hyphens ("N"), then passed through SubStr(8) before the
                            // FileID is appended.
                            fullUrl = $"/pdf/" + p.MFG.UrlEncode() + "-" + p.PartNo.UrlEncode() + "-" + p.ProductID.ToGuid().ToString("N").SubStr(8) + "-" + p.FileID;
                        }

                    }
                    break;
                case LinkLocation.SearchCategory:
                    if (t is Valrelio.Entity.PCategoryOutputDto)
                    {
                        var c = t as Valrelio.Entity.PCategoryOutputDto;

                        fullUrl = "/category/" + c.CustomName;
                    }
                    else if (t is Valrelio.Entity.CategoryOutputDto)
                    {
                        var c = t as Valrelio.Entity.CategoryOutputDto;
                        // The entity's own ParentCustomName takes priority, and the
                        // parentCustomName argument is only the fallback. If both are empty, the
                        // path has an empty segment, as in "/category//name".
                        if (!string.IsNullOrEmpty(c.ParentCustomName))
                        {
                            fullUrl = "/category/" + c.ParentCustomName + "/" + c.CustomName;
                        }
                        else
                        {
                            fullUrl = "/category/" + parentCustomName + "/" + c.CustomName;
                        }
                    }

                    break;
                case LinkLocation.MFGDetail:
                    if (t is Valrelio.Entity.ManufacturerDto)
                    {
                        var c = t as Valrelio.Entity.ManufacturerDto;

                        fullUrl = c != null ? $"/manufacturer/" + c.CustomName : "javascript:;";
                    }
                    else if (t is Valrelio.Entity.ManufacturerOutputDto)
                    {
                        var c = t as Valrelio.Entity.ManufacturerOutputDto;

                        fullUrl = c != null ? $"/manufacturer/" + c.CustomName : "javascript:;";
                    }
                    break;
                case LinkLocation.ArticleDetail:
                    {
                        fullUrl = "/{ArticleType}/{CustomName}";
                        if (t is Article)
                        {
                            var a = t as Article;
                            // "Help" articles are routed under the company segment. For example,
                            // ArticleType "Help" with CustomName "About-Us" gives
                            // "/company/about-us". If t is not an Article, the placeholders stay
                            // and the result is "/{articletype}/{customname}".
                            jsonObject.Add("{ArticleType}", a.ArticleType == "Help" ? "Company" : a.ArticleType);
                            jsonObject.Add("{CustomName}", a.CustomName);
                        }
                        fullUrl = BuildUrl(fullUrl, jsonObject);
                    }
                    break;
                case LinkLocation.ArticleTag:
                    // t must be a non-null ArticleTag; otherwise at is null and reading Tag
                    // throws.
                    var at = t as ArticleTag;
                    fullUrl = $"/community/info_{at.Tag}";
                    break;
                default:
                    break;
            }
            fullUrl = fullUrl.ToLower();
            return fullUrl;
        }

        /// <summary>
        /// Replaces each placeholder key with its value through plain text substitution, and passes
        /// the "javascript:;" placeholder through untouched.
        /// </summary>
        private static string BuildUrl(string url, Dictionary<string, string> model)
        {
            if (url == "javascript:;")
            {
                return "javascript:;";
            }
            model.ForEach(a =>
            {
                url = url.Replace(a.Key, a.Value);
            });
            return url;
        }
        public static string HandleUrlHttpHeader(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return "";
            }
            if (url.Contains("http://")|| url.Contains("https://") || url.Contains("//"))
            {
                return url;
            }
            return "http://" + url;
        }
        public static string GetPicUrl(string picUrl)
        {
            if (string.IsNullOrEmpty(picUrl))
            {
                // A null or empty picture path falls back to the site's default image.
                return "/assets/images/noproducts.jpg";
            }
            return picUrl;
        }
        /// <summary>
        /// Regex.Replace throws on a null value. Category values become a breadcrumb, so with
        /// either category name, `&lt;a href="x"&gt;A&lt;/a&gt; &lt;a href="y"&gt;B&lt;/a&gt;`
        /// becomes "A &gt; B". Any other name gives "A&lt;br/&gt;B".
        /// </summary>
        public static string HandleParam(string name,string value)
        {
            if (name == "Categories" || name == "类别")
            {
                // Only anchors separated by up to three whitespace characters get a separator.
                value = Regex.Replace(value, @"\/a>[\s]{0,3}<a", "/a> > <a");
            }
            else
            {
                value = Regex.Replace(value, @"\/a>[\s]{0,3}<a", "/a><br/><a");
            }
            // Strips the opening `<a ...>` tags and the closing `</a>` tags but keeps the link
            // text. Other tags, such as the inserted <br/>, survive.
            value = Regex.Replace(value, @"<a\s+(?:(?!</a>).)*?>|</a>", "");
            return value;
        }
    }
}
