/*
 * Parameterless pause signal; the enemy controller routes it to its stop listener.
 */
using Zenject;

namespace Enemy.Interfaces
{
    public class PauseGameSignal : Signal<PauseGameSignal>
    {
        
    }
}
