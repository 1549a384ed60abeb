public class GlobalSetting
{
    // The ad pair chosen for this session; 0 until the menu chooses it.
    public static int select;
}
