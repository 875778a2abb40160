/*
 * Asset installer that binds the sprite array set in the inspector. The face controller indexes
 * this array by face enum value, so its order must follow the enum.
 */
using UnityEngine;
using Zenject;

[CreateAssetMenu(fileName = "FacialExpressionsInstaller", menuName = "Installers/FacialExpressionsInstaller")]
public class FacialExpressionsSettingsInstaller : ScriptableObjectInstaller<FacialExpressionsSettingsInstaller>
{
    [SerializeField]
    private Sprite[] _facialExpressionsDatabase;
    
    public override void InstallBindings()
    {
        Container.BindInstance(_facialExpressionsDatabase);
    }
}
