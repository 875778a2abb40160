/*
 * Binds the CaptainStentSettings held in this ScriptableObject asset, so the controller and
 * Movement receive its tuned values. The asset is created from the Installers menu.
 */
using CaptainStent;
using UnityEngine;
using Zenject;

[CreateAssetMenu(fileName = "CaptainStentScriptableInstaller", menuName = "Installers/CaptainStentScriptableInstaller")]
public class CaptainStentScriptableInstaller : ScriptableObjectInstaller<CaptainStentScriptableInstaller>
{
    [SerializeField] private CaptainStentSettings _captainStentSettings;
    public override void InstallBindings()
    {
        Container.BindInstance(_captainStentSettings);
    }
}
