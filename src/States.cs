public static class States
{
    // The state a freshly spawned enemy enters: index 0, the attacking state in every enemy state installer.
    public const int Idle = 0;
}
