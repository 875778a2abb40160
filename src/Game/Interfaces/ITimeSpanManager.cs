namespace Game.Interfaces
{
    public interface ITimeSpanManager
    {
        float TimeSpan { get; set; }
        float StartTimeSpan { get; }
    }
}
