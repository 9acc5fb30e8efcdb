/* Stand-in for the two oleaut32.dll calls of the Connection Manager (Oleaut32Wrap.cs), built
   into liboleaut32.so, which Mono loads for [DllImport("oleaut32.dll")]. It reads the
   SAFEARRAY that the Fuse stand-in lays out (IDCMSetType.GetValidValues). */
#include <string.h>

typedef struct { unsigned int cElements; int lLbound; } SAFEARRAYBOUND;
typedef struct
{
    unsigned short cDims, fFeatures;
    unsigned int cbElements, cLocks;
    void *pvData;
    SAFEARRAYBOUND rgsabound[1]; /* the last dimension first */
} SAFEARRAY;

#define S_OK 0
#define E_INVALIDARG ((int)0x80070057)
#define DISP_E_BADINDEX ((int)0x8002000B)

int SafeArrayGetUBound(SAFEARRAY *psa, unsigned int nDim, int *plUbound)
{
    if (psa == 0 || plUbound == 0) return E_INVALIDARG;
    if (nDim < 1 || nDim > psa->cDims) return DISP_E_BADINDEX;
    SAFEARRAYBOUND *bound = &psa->rgsabound[psa->cDims - nDim];
    *plUbound = bound->lLbound + (int)bound->cElements - 1;
    return S_OK;
}

/* Copies the element (for strings: the string's pointer) at the indices, first dimension first. */
int SafeArrayGetElement(SAFEARRAY *psa, int *rgIndices, void *pv)
{
    if (psa == 0 || rgIndices == 0 || pv == 0) return E_INVALIDARG;
    size_t offset = 0, size = 1;
    for (unsigned int d = 0; d < psa->cDims; d++)
    {
        SAFEARRAYBOUND *bound = &psa->rgsabound[psa->cDims - 1 - d];
        int index = rgIndices[d] - bound->lLbound;
        if (index < 0 || (unsigned int)index >= bound->cElements) return DISP_E_BADINDEX;
        offset += (size_t)index * size;
        size *= bound->cElements;
    }
    memcpy(pv, (char *)psa->pvData + offset * psa->cbElements, psa->cbElements);
    return S_OK;
}
