namespace CaptainStent
{
    // Index into the facial expression sprites.
    public enum CaptainStentFace
    {
        Idle = 0,
        Happy,
        Sad,
        Surprised,
        Angry
    }
}
