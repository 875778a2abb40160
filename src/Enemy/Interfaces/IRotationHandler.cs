namespace Enemy.Interfaces
{
    public interface IRotationHandler
    {
        void RotateToAngle(float angle);
    }
}
