/*
 * Carries a 3D-model flag and a URL that defaults to empty, not null.
 */
namespace Valrelio.Entity.Dtos
{
    /// <summary>
    /// 记录用户点击3D事件
    /// </summary>
    public class E3DClickRecordDto
    {
        public bool Has3DModel { get; set; }

        public string URL { get; set; } = string.Empty;
    }
}
