/// <summary>
/// 字符串扩展
/// </summary>
public static class StringExtension
{
    /// <summary>
    /// 关键字转换：全角括号转成图文混排的图片标记
    /// </summary>
    public static string KeyWordTransform(this string data)
    {
        return data.Replace('（', TextImageCreater.PHOTO_START_MARK).Replace('）', TextImageCreater.PHOTO_END_MARK);
    }
}
