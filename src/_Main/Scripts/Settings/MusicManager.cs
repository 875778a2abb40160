namespace _Main.Scripts.Settings
{
    public class MusicManager
    {
    }
}
