namespace Misc.Timer.Interfaces
{
    public interface ITimeTickListener
    {
        void OnTimeTick(float value, float initialValue);
    }
}
