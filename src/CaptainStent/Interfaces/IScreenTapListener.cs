/*
 * Notified when the screen is tapped, with a Ref<bool> release flag.
 */
using Misc;

namespace CaptainStent.Interfaces
{
    public interface IScreenTapListener
    {
        void OnScreenTapped(Ref<bool> isReleased);
    }
}
