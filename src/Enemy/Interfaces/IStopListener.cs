namespace Enemy.Interfaces
{
    public interface IStopListener
    {
        void OnStop();
    }
}
