/*
 * Sets Captain Stent's facial expression to a given CaptainStentFace value.
 */
namespace CaptainStent.FacialExpresionsManager
{
    public interface IFacialExpressionManager
    {
        void SetFacialExpression(CaptainStentFace face);
    }
}
