/*
 * Holds the result of a product info lookup, pairing the product with its picture list, a redirect
 * URL and a TDKMap.
 */
using AutoMapper.Configuration.Annotations;
using Valrelio.Util;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity.Dtos.OutputDtos
{
    public class ProductInfoDto
    {
        /// <summary>
        /// None of these properties is initialized, so each starts null until the caller fills it.
        /// </summary>
        public ProductEx Product { get; set; }
        public List<string> PicList { get; set; }
        public string RedirectUrl { get; set; }
        public TDKMap TDKMap { get; set; }
    }
}
