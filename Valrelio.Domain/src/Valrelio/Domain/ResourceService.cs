/*
 * Stores uploaded files in per-purpose folders under /res through _commonService.UploadFile, with
 * one method for each kind of content. Most folders end in a yyyyMMdd day segment; the
 * manufacturer and parameter folders do not. Each single-file method returns the result on success
 * and otherwise throws a Warning that carries the result's message. The cover and advert methods
 * also write a resized image beside the original. UploadRFQ instead reads an uploaded Excel sheet
 * into BomDetail rows, SetWaterMark reads a setting, and UploadFiles hands a list of files to the
 * asynchronous upload.
 */
using Valrelio.Entity;
using Valrelio.Entity.Dtos.InputDtos;
using Microsoft.AspNetCore.Http;
using TALVARIO.Log;
using TALVARIO.Util;
using System.Data;


namespace Valrelio.Domain
{
    /// <summary>
    /// 应用服务基类-资源
    /// </summary>
    public class ResourceService : AppServiceBase
    {
        /// <summary>
        /// Every upload method calls through this property, and the class never assigns it, so it
        /// must be set before any of them runs.
        /// </summary>
        public CommonService _commonService { get; set; }

        /// <summary>
        /// 代理上传
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public UploadResult UploadManufacturer()
        {
            // This is a fixed folder with no date part, so every manufacturer file goes into the
            // same directory.
            var folderPath = "/res/mfg";
            var uploadResult = _commonService.UploadFile(folderPath);
            // ResultType.success.ToString() yields the member name "success". The upload therefore
            // counts as done only when state holds exactly that text, and any other state turns
            // the result's message into a Warning.
            if (uploadResult.state == ResultType.success.ToString())
            {
                return uploadResult;
            }
            else
            {
                throw new Warning(uploadResult.message);
            }
        }

        /// <summary>
        /// 商品图片
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public UploadResult UploadCover()
        {
            // The folder gets a yyyyMMdd suffix from the server's local clock. Uploads made on the
            // same local day share a folder, and a new folder starts at local midnight.
            var folderPath = "/res/article/" + DateTime.Now.ToString("yyyyMMdd");
            var uploadResult = _commonService.UploadFile(folderPath);
            if (uploadResult.state == ResultType.success.ToString())
            {
                // A 170x170 crop is written next to the original and named from the absolute path
                // plus "_170x170" plus the suffix. For example, path P with suffix ".jpg" gives
                // "P_170x170.jpg". The result is returned unchanged and does not point to the
                // crop.
                ImageUtil.CropImage(uploadResult.absolutePath, uploadResult.absolutePath + "_170x170" + uploadResult.fileSuffix, 170, 170);
                return uploadResult;
            }
            else
            {
                throw new Warning(uploadResult.message);
            }
        }
        /// <summary>
        /// 视频
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public UploadResult UploadVideo()
        {
            // This uses the same dated article folder as UploadCover and UploadArticleFile, but no
            // resized copy is made.
            var folderPath = "/res/article/"+DateTime.Now.ToString("yyyyMMdd");
            var uploadResult = _commonService.UploadFile(folderPath);
            if (uploadResult.state == ResultType.success.ToString())
            {
                return uploadResult;
            }
            else
            {
                throw new Warning(uploadResult.message);
            }
        }

        /// <summary>
        /// 用户头像
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public UploadResult UploadAvatar()
        {
            // Avatars are kept as uploaded, with no crop or thumbnail, in a per-day avatar folder.
            var folderPath = "/res/avatar/"+DateTime.Now.ToString("yyyyMMdd");
            var uploadResult = _commonService.UploadFile(folderPath);
            if (uploadResult.state == ResultType.success.ToString())
            {
                return uploadResult;
            }
            else
            {
                throw new Warning(uploadResult.message);
            }
        }

        /// <summary>
        /// 文章附件
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public UploadResult UploadArticleFile()
        {
            var folderPath = "/res/article/" + DateTime.Now.ToString("yyyyMMdd");
            var uploadResult = _commonService.UploadFile(folderPath);
            if (uploadResult.state == ResultType.success.ToString())
            {
                return uploadResult;
            }
            else
            {
                throw new Warning(uploadResult.message);
            }
        }

        /// <summary>
        /// 广告
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public UploadResult UploadAdvert()
        {
            var folderPath = "/res/advert/"+DateTime.Now.ToString("yyyyMMdd");
            var uploadResult = _commonService.UploadFile(folderPath);
            // On success, a 375x200 thumbnail is written beside the original before the result is
            // returned. For example, path P with suffix ".png" gives "P_375x200.png".
            if (uploadResult.state == ResultType.success.ToString())
            {
                //生成缩略图
                ImageUtil.MakeThumbnail(uploadResult.absolutePath, uploadResult.absolutePath + "_375x200" + uploadResult.fileSuffix, 375, 200);

                return uploadResult;
            }
            else
            {
                throw new Warning(uploadResult.message);
            }
        }

        /// <summary>
        /// This behaves like UploadAdvert: it uses the same dated advert folder, makes the same
        /// 375x200 thumbnail and raises the same Warning on failure.
        /// </summary>
        public UploadResult UploadMultiAdvert(UploadMultiAdvertViewModel viewModel)
        {
            var folderPath = "/res/advert/" + DateTime.Now.ToString("yyyyMMdd");
            var uploadResult = _commonService.UploadFile(folderPath);
            if (uploadResult.state == ResultType.success.ToString())
            {
                //生成缩略图
                ImageUtil.MakeThumbnail(uploadResult.absolutePath, uploadResult.absolutePath + "_375x200" + uploadResult.fileSuffix, 375, 200);

                return uploadResult;
            }
            else
            {
                throw new Warning(uploadResult.message);
            }
        }

        /// <summary>
        /// 商品文档上传
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public UploadResult UploadProductFile()
        {
            // Product documents get their own dated folder, apart from the custom product and
            // custom category folders below.
            var folderPath = "/res/product/"+DateTime.Now.ToString("yyyyMMdd");
            var uploadResult = _commonService.UploadFile(folderPath);
            if (uploadResult.state == ResultType.success.ToString())
            {
                return uploadResult;
            }
            else
            {
                throw new Warning(uploadResult.message);
            }
        }

        /// <summary>
        /// 客户上传商品文档
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public UploadResult UploadCustomProductFile()
        {
            // Each customer product upload goes to a dated folder separate from /res/product.
            var folderPath = "/res/custom_product/" + DateTime.Now.ToString("yyyyMMdd");
            var uploadResult = _commonService.UploadFile(folderPath);
            if (uploadResult.state == ResultType.success.ToString())
            {
                return uploadResult;
            }
            else
            {
                throw new Warning(uploadResult.message);
            }
        }

        /// <summary>
        /// 客户上传商品分类文档
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public UploadResult UploadCustomCategoryFile()
        {
            var folderPath = "/res/custom_category/" + DateTime.Now.ToString("yyyyMMdd");
            var uploadResult = _commonService.UploadFile(folderPath);
            if (uploadResult.state == ResultType.success.ToString())
            {
                return uploadResult;
            }
            else
            {
                throw new Warning(uploadResult.message);
            }
        }

        /// <summary>
        /// 上传参数Excel
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public UploadResult UploadParamFile()
        {
            // As with the manufacturer folder, parameter Excel files go into one undated folder.
            var folderPath = "/res/param";
            var uploadResult = _commonService.UploadFile(folderPath);
            if (uploadResult.state == ResultType.success.ToString())
            {
                return uploadResult;
            }
            else
            {
                throw new Warning(uploadResult.message);
            }
        }

        /// <summary>
        /// 备忘录
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public UploadResult UploadMemo()
        {
            // Memo files are stored per day with no extra processing.
            var folderPath = "/res/memo/"+DateTime.Now.ToString("yyyyMMdd");
            var uploadResult = _commonService.UploadFile(folderPath);
            if (uploadResult.state == ResultType.success.ToString())
            {
                return uploadResult;
            }
            else
            {
                throw new Warning(uploadResult.message);
            }
        }

        

        /// <summary>
        /// 邮件附件上传
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public UploadResult UploadMailAttachment()
        {
            // Mail attachments are stored per day in their own folder, and the result is returned
            // as the upload produced it.
            var folderPath = "/res/mail/" + DateTime.Now.ToString("yyyyMMdd");
            var uploadResult = _commonService.UploadFile(folderPath);
            if (uploadResult.state == ResultType.success.ToString())
            {
                return uploadResult;
            }
            else
            {
                throw new Warning(uploadResult.message);
            }
        }

        /// <summary>
        /// 获取水印文字
        /// </summary>
        /// <returns></returns>
        public string SetWaterMark()
        {
            // This reads the watermark setting by its code and returns the value unchanged;
            // nothing is uploaded or written.
            var WarterMarkText = _dataAccessor.GetSettingValueByCode(ParamCode.WarterMarkText.ToStringHasNull()); //水印编码
            return WarterMarkText;
        }

        /// <summary>
        /// 上传优惠券图片
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public UploadResult UploadCouponPic()
        {
            // Coupon images are stored per day with no thumbnail, unlike advert images.
            var folderPath = "/res/coupon/"+DateTime.Now.ToString("yyyyMMdd");
            var uploadResult = _commonService.UploadFile(folderPath);
            if (uploadResult.state == ResultType.success.ToString())
            {
                return uploadResult;
            }
            else
            {
                throw new Warning(uploadResult.message);
            }
        }

        /// <summary>
        /// 上传模块图片
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public UploadResult UploadModulePic()
        {
            // Module images follow the same dated-folder pattern with no resize.
            var folderPath = "/res/module/" + DateTime.Now.ToString("yyyyMMdd");
            var uploadResult = _commonService.UploadFile(folderPath);
            if (uploadResult.state == ResultType.success.ToString())
            {
                return uploadResult;
            }
            else
            {
                throw new Warning(uploadResult.message);
            }
        }


        /// <summary>
        /// 上传批量询报价询明细表格
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public List<BomDetail> UploadRFQ(IFormFile file)
        {
            // This returns an empty list when the file is null. A failure below is logged and
            // then rethrown, so the Warning for a bad extension reaches the caller.
            List<BomDetail> detailDatas = new List<BomDetail>();
            try
            {
                // A null file skips parsing and falls through to the empty list.
                if (file != null)
                {
                    string fileName = file.FileName;
                    string fileExt = Path.GetExtension(fileName);
                    // The extension must be exactly ".xls" or ".xlsx". A file with no extension
                    // gives "", which is rejected, and so is a part such as ".xl".
                    if (fileExt != ".xls" && fileExt != ".xlsx")
                    {
                        throw new Warning(_configData.WarningMsg.txt72);
                    }
                    //根据文件类型把Excel导入Datatable并转换实体
                    var stream = file.OpenReadStream();
                    DataTable dt = ExcelService.ExcelToDataTable(fileName, stream, true, 0);
                    // Only the Manufacturer column is renamed, to MFG. The other listed cases set
                    // the name the column already has, and columns not listed keep their headers.
                    foreach (DataColumn col in dt.Columns)
                    {
                        switch (col.ColumnName)
                        {
                            case "PartNo":
                                col.ColumnName = "PartNo";
                                break;
                            case "Manufacturer":
                                col.ColumnName = "MFG";
                                break;
                            case "InquireQty":
                                col.ColumnName = "InquireQty";
                                break;
                            case "Package":
                                col.ColumnName = "Package";
                                break;
                            case "DateCode":
                                col.ColumnName = "DateCode";
                                break;
                            case "TargetPrice":
                                col.ColumnName = "TargetPrice";
                                break;
                        }
                    }
                    // The table is converted to BomDetail items only after the renaming loop, so
                    // the items are built from the adjusted column names.
                    detailDatas = DataTableHandler.DataTableToEntityForUpdate<BomDetail>(dt);
                    // Quote quantity and quote price start equal to the inquired quantity and the
                    // target price. For example, InquireQty 500 and TargetPrice 0.12 give QuoteQty
                    // 500 and QuotePrice 0.12.
                    detailDatas.ForEach(x => { x.QuoteQty = x.InquireQty; x.QuotePrice = x.TargetPrice; });
                }
            }
            catch (Exception ex)
            {
                ExLogger.Log("解析BOM询价Xls", ex);
                // A bare throw keeps the original exception and its stack trace after the log
                // entry is written.
                throw;
            }
            return detailDatas;
        }
        /// <summary>
        /// 商品评价图片
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public UploadResult UploadCommentPic()
        {
            // Review images are stored per day in the comment folder with no thumbnail.
            var folderPath = "/res/comment/" + DateTime.Now.ToString("yyyyMMdd");
            var uploadResult = _commonService.UploadFile(folderPath);
            if (uploadResult.state == ResultType.success.ToString())
            {
                return uploadResult;
            }
            else
            {
                throw new Warning(uploadResult.message);
            }
        }

        /// <summary>
        /// 投诉建议图片
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public UploadResult UploadFeedbackPic()
        {
            // Feedback images are stored per day in their own folder, and a non-success result
            // becomes a Warning as in the other methods.
            var folderPath = "/res/feedback/" + DateTime.Now.ToString("yyyyMMdd");
            var uploadResult = _commonService.UploadFile(folderPath);
            if (uploadResult.state == ResultType.success.ToString())
            {
                return uploadResult;
            }
            else
            {
                throw new Warning(uploadResult.message);
            }
        }

        /// <summary>
        /// 文件上传通用类
        /// </summary>
        /// <param name="folderPath">文件夹路径</param>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public async Task<List<string>> UploadFiles(List<IFormFile> files, string folderPath = "")
        {
            // The list and folder are passed straight to UploadFileAsync, and its list of strings
            // is returned. Unlike the single-file methods, there is no state check or Warning
            // here.
            return await _commonService.UploadFileAsync(files, folderPath);
        }
    }
}
