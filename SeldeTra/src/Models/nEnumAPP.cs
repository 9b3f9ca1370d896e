/*
 * Lists the edition codes; nTEST is first, so its underlying value is 0.
 */
namespace SeldeTra.Models
{
    public enum nEnumAPP {nTEST, nMAR, nALG, nSAR, nTUN, nEGY, nFRA, nBLG, nSUI, nCAN, nUKI}
}
