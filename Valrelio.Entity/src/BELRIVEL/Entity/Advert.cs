/*
 * Defines advert slots and their per-language content. An Advert row in the Advert table names a
 * slot by AdvertCode and AdvertType, with its order and size. AdvertMap rows point back to it
 * through AdvertID and carry, for one Language, the title, link, nofollow flag and pictures for
 * several screen sizes. AdvertMap has no Table attribute, so Chloe maps it by its class name.
 * AdImageList on AdvertMap is not stored; it holds AdImageListItemDto entries, each pairing a
 * DeviceType with a picture URL.
 */
using Chloe.Annotations;
using Nest;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// 广告表
    /// </summary>
    [Table(Name = "Advert")]
    public class Advert
    {
        /// <summary>
        /// 广告ID
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public Guid? AdvertID { get; set; }

        /// <summary>
        /// 广告名称
        /// </summary>
        public string AdvertName { get; set; }

        /// <summary>
        /// 广告Code
        /// </summary>
        public string AdvertCode { get; set; }

        /// <summary>
        /// 广告显示顺序
        /// </summary>
        public int SerialNo { get; set; }

        /// <summary>
        /// 广告类型  HomeCarousel：首页轮播  
        /// </summary>
        public string AdvertType { get; set; }

        /// <summary>
        /// 广告描述
        /// </summary>
        public string Desc { get; set; }

        /// <summary>
        /// 广告宽度
        /// </summary>
        public int? Width { get; set; }

        /// <summary>
        /// 广告高度度
        /// </summary>
        public int? Height { get; set; }
        /// <summary>
        /// 是否启用 true 启用 false 未启用
        /// </summary>
        public bool? IsEnabled { get; set; }

        /// <summary>
        /// 记录时间
        /// </summary>
        public DateTime? CreateTime { get; set; }
    }

    /// <summary>
    /// 广告配置表
    /// </summary>
    public class AdvertMap
    {
        /// <summary>
        /// 广告配置ID
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public Guid? MapID { get; set; }

        /// <summary>
        /// 广告ID
        /// </summary>
        public Guid? AdvertID { get; set; }

        /// <summary>
        /// 广告显示顺序
        /// </summary>
        public int? SerialNo { get; set; }

        /// <summary>
        /// 显示语言
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// 广告图片
        /// </summary>
        public string PicUrl { get; set; }

        /// <summary>
        /// 广告链接
        /// </summary>
        public string LinkUrl { get; set; }

        /// <summary>
        /// 广告标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 推广链接 是否带有 rel=nofollow 属性  true=有，false=不带
        /// </summary>
        public bool? NoFollow { get; set; }

        /// <summary>
        /// 是否启用 true 启用 false 未启用
        /// </summary>
        public bool? IsEnabled { get; set; }
        /// <summary>
        /// 副标题
        /// </summary>
        public string SubTitle { get; set; }
        /// <summary>
        /// 文本
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 主题
        /// </summary>
        public int ThemeMode { get; set; }

        /// <summary>
        ///手机端
        /// </summary>
        public string PhonePicUrl { get; set; }

        /// <summary>
        ///桌面端  23英寸
        /// </summary>
        public string TabletPicUrl { get; set; }

        /// <summary>
        ///桌面端  27英寸
        /// </summary>
        public string PicUrl2K { get; set; }

        /// <summary>
        ///桌面端  大于27英寸 ，通常是34,38英寸
        /// </summary>
        public string PicUrl4K { get; set; }

        /// <summary>
        ///桌面端  大于43英寸
        /// </summary>
        public string PicUrl8K { get; set; }

        /// <summary>
        /// [NotMapped] keeps this list out of every Chloe query and insert. It is null on loaded
        /// rows until code fills it, and items added to it are never saved; only the picture URL
        /// columns above persist.
        /// </summary>
        [NotMapped]
        public List<AdImageListItemDto> AdImageList { get; set; }


    }
    /// <summary>
    /// 广告图片对象
    /// </summary>
    public class AdImageListItemDto
    {
        /// <summary>
        /// The DeviceType value that this entry's picture belongs to. The class is a plain pair
        /// with no mapping attributes.
        /// </summary>
        public DeviceType DeviceType { get;set;}

        /// <summary>
        /// Picture URL used for that DeviceType.
        /// </summary>
        public string PicUrl { get; set; }
    }


}
