/// <summary>
/// Holds color codes as string constants, each a six-digit hex value in square brackets, for other
/// code to insert into text; the last three add yellow shades.
/// </summary>
public class ColorConst
{
    //红色
    public const string RED = "[FF0000]";
    //绿色
    public const string GREEN = "[01FF00]";
    //蓝色
    public const string BLUE = "[0100FF]";
    //白色
    public const string WHITE = "[FFFFFF]";
    //黑色
    public const string BLACK = "[010000]";
    //灰色
    public const string GRAY = "[888888]";
    //棕色
    public const string BROWN = "[3F2A11]";
    //黄色
    public const string YELLOW = "[FFFF00]";
    public const string MIDDLE_YELLOW = "[F3BF6A]";
    public const string EASY_YELLOW = "[F8E1B5]";
    public const string BROWN_YELLOW = "[FFD800]";
}
