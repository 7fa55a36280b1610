/*
 * Decodes an image file, resizes it and writes the result. MakeThumbnail fits the whole image
 * inside the box, while CropImage fills the box exactly by cutting a centered region first; both
 * pass the bitmap to Save, which picks the encoding from the target extension.
 */
using SkiaSharp;

namespace TALVARIO.Util;

/// <summary>
/// 图片缩略图、裁剪（SkiaSharp），按目标文件扩展名选择编码格式
/// </summary>
public static class ImageUtil
{
    /// <summary>
    /// 等比缩放到 width x height 以内，生成缩略图
    /// </summary>
    public static void MakeThumbnail(string originalImagePath, string thumbnailPath, int width, int height)
    {
        using var original = SKBitmap.Decode(originalImagePath);
        // The smaller ratio keeps the aspect: 4000x3000 into 200x200 gives scale 0.05 and a
        // 200x150 thumbnail; a source smaller than the box is enlarged.
        var scale = Math.Min((double)width / original.Width, (double)height / original.Height);
        // Each side is kept at least one pixel even for extreme aspect ratios.
        var info = new SKImageInfo(Math.Max(1, (int)(original.Width * scale)), Math.Max(1, (int)(original.Height * scale)));
        using var thumbnail = original.Resize(info, new SKSamplingOptions(SKFilterMode.Linear, SKMipmapMode.Linear));
        Save(thumbnail, thumbnailPath);
    }

    /// <summary>
    /// 从中间裁出 width:height 比例的最大区域，再缩放为 width x height
    /// </summary>
    public static void CropImage(string originalImagePath, string cropPath, int width, int height)
    {
        using var original = SKBitmap.Decode(originalImagePath);
        // The larger ratio makes the crop cover the box: 4000x3000 to 200x200 gives scale 1/15, so
        // a 3000x3000 region starting at x 500, y 0.
        var scale = Math.Max((double)width / original.Width, (double)height / original.Height);
        int cropWidth = Math.Min(original.Width, (int)Math.Round(width / scale));
        int cropHeight = Math.Min(original.Height, (int)Math.Round(height / scale));
        var subset = SKRectI.Create((original.Width - cropWidth) / 2, (original.Height - cropHeight) / 2, cropWidth, cropHeight);
        using var cropped = new SKBitmap();
        original.ExtractSubset(cropped, subset);
        using var result = cropped.Resize(new SKImageInfo(width, height), new SKSamplingOptions(SKFilterMode.Linear, SKMipmapMode.Linear));
        Save(result, cropPath);
    }

    private static void Save(SKBitmap bitmap, string path)
    {
        // The extension match ignores case; anything other than png or webp, including no
        // extension, is written as JPEG at quality 90.
        var format = Path.GetExtension(path).ToLower() switch
        {
            ".png" => SKEncodedImageFormat.Png,
            ".webp" => SKEncodedImageFormat.Webp,
            _ => SKEncodedImageFormat.Jpeg
        };
        using var data = bitmap.Encode(format, 90);
        // File.Create overwrites an existing file at the path.
        using var stream = File.Create(path);
        data.SaveTo(stream);
    }
}
