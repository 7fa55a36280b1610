/*
 * Input that carries a single redirect Type; the Required attribute fails validation when Type is
 * null, empty or whitespace.
 */
using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity.Dtos.InputDtos;

public class RedirectUrlUpdateIDto : ValidationModel
{
    /// <summary>
    /// 类型
    /// </summary>
    [Required(ErrorMessage = "请选择所属类型")]
    public string Type { get; set; }
}
