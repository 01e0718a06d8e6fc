/*
 * Kinds of scene material; values count from None at 0 to Programme at 9.
 */
namespace Elderel.Controls.Editor
{
    public enum MaterialType
    {
        None,
        Text,
        Image,
        Flash,
        Video,
        Music,
        Template,
        Motherboard,
        Weiboboard,//天气
        Programme//三版节目
    }
}
