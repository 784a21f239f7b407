/*
 * Draws random numbers from a gamma distribution and a Poisson distribution, and supplies many
 * small helpers over native memory blocks. GenGamma uses one rejection method when the shape is
 * below 1, and another with a normal candidate, a squeeze and an exponential step when the shape
 * is 1 or more. That second method keeps shape-dependent constants in static fields, shared by
 * every caller, and rebuilds them only when the shape differs from the cached one. SamplePoisson
 * counts summed exponential deviates, and SampleGammaScaled turns a scale into a rate for
 * GenGamma. Most helpers read an 8-byte base address from the start of a block and add index times
 * a fixed stride, reinterpret a pointer as another type, pick an allocation routine by size, or
 * hand their arguments to a single other call.
 */
using System;
using System.Windows.Forms;

internal partial class Module1
{
    // GenGamma's caches, kept between calls: lastShapeStep1 and lastShapeSqueeze are the last
    // shapes a that reached them.
    static double lastShapeStep1, shapeMinusHalf, sqrtShapeMinusHalf, quickAcceptBound, lastShapeSqueeze,
        inverseShape, q0, candidateCentre, candidateSpread, hatFactor, expDeviate;
    // Ahrens and Dieter (1982), algorithm GD: q1..q9, a1..a9 and e1..e7.
    const double q1 = 0.0416666664, q2 = 0.0208333723, q3 = 0.0079849875, q4 = 0.0015746717, q5 = -0.0003349403,
        q6 = 0.0003340332, q7 = 0.0006053049, q8 = -0.0004701849, q9 = 0.0001710320;
    /// <summary>
    /// a1..a9 are the Horner coefficients of the series for h that is used in place of the
    /// logarithm form whenever |b| is at most 0.25, both in the squeeze test and in step 2.
    /// </summary>
    const double a1 = 0.333333333, a2 = -0.249999949, a3 = 0.199999867, a4 = -0.166677482, a5 = 0.142873973,
        a6 = -0.124385581, a7 = 0.110368310, a8 = -0.112750886, a9 = 0.104089866;
    /// <summary>
    /// e1..e7 give e^h - 1 as a polynomial in h when h is at most 0.5; step 2 uses Math.Exp for
    /// larger h.
    /// </summary>
    const double e1 = 1.000000000, e2 = 0.499999994, e3 = 0.166666848, e4 = 0.041664508, e5 = 0.008345522,
        e6 = 0.001353826, e7 = 0.000247453;

    /// <summary>
    /// Returns a gamma deviate of shape a divided by lambda, so lambda acts as a rate. Every
    /// accepted value is k/lambda or t*t/lambda, and both are non-negative, so -1 can only mean
    /// that a or lambda was not positive. Shapes below 1 never read or write the static caches.
    /// Each loop runs until a candidate is accepted, so the run time is random and has no cap.
    /// </summary>
    internal static double GenGamma(double a, double lambda)
    {
        if (a <= 0d) { return (-1d);}//code d'erreur
        if (lambda <= 0d) { return (-1d); } // code d'erreur
        double b, f, h, k, s, t, u, w, x;
        if (a < 1d)
        {
            // CASE A: Acceptance rejection algorithm gs
            for (b = a * 0.36788794412 + 1d; ; )
            {
                // x is uniform on [0, b]. The x <= 1 test picks which of the two pieces of the
                // envelope the candidate comes from.
                x = rand() * b / 32767d;
                // Example with a = 0.5: b = 1.18394397206, and x = 0.25 gives k = exp(ln 0.25 /
                // 0.5) = 0.0625, the power x^(1/a).
                if (x <= 1d)
                {
                    k = Math.Exp(Math.Log(x) / a);
                    // Accepts when ln(u) <= -k, that is u <= e^-k. Here u is rand() divided by
                    // 32767. A zero draw makes Math.Log return -Infinity, which accepts.
                    if (Math.Log(rand() / 32767d) <= -k) { return k / lambda; }
                }
                else
                {
                    // As x rises from just above 1 toward b, (b - x)/a falls toward 0, so k grows.
                    k = -Math.Log((b - x) / a);
                    // Accepts when u <= k^(a-1), written as a comparison of logarithms. With a < 1
                    // the exponent is negative, so large k is accepted less often.
                    if (Math.Log(rand() / 32767d) <= Math.Log(k) * (a - 1d)) { return k / lambda; }
                }
            }
        }

        // Case 1: A >= 1 
        //c        Step 1: Preparations (this is the computation of the C()'s)

        if (a != lastShapeStep1) // test debut si uniquement sur a
        {
            // Because a >= 1 on this path, shapeMinusHalf is at least 0.5 and the square root is
            // real. Example: a = 4.5 gives shapeMinusHalf = 4 and sqrtShapeMinusHalf = 2.
            lastShapeStep1 = a;
            shapeMinusHalf = a - 0.5;
            sqrtShapeMinusHalf = Math.Sqrt(shapeMinusHalf);
            // For a = 4.5 this is 5.656854249 - 24 = -18.343145751. It is negative for every a >=
            // 1, because 12*sqrt(0.5) is already about 8.485.
            quickAcceptBound = 5.656854249 - sqrtShapeMinusHalf * 12d;
        }
        double y, z;
        do  //c repeat until loop for computation of the candidate U
        {
            // Marsaglia polar method: s and by are scaled to about [-1, 1], and pairs are redrawn
            // until they fall inside the unit disc (w <= 1).
            s = rand() * 2d / 32767d - 1d;
            double by = rand() * 2d / 32767d - 1d;
            w = by * by + s * s;
        } while (w > 1d);
        // f = s*sqrt(-2 ln w / w) is a standard normal deviate by the polar method. The second
        // coordinate, by, is discarded.
        f = Math.Sqrt(Math.Log(w) * -2d / w) * s;

        z = f * 0.5;
        t = z + sqrtShapeMinusHalf;
        // The candidate is k = t^2. t is negative when f < -2*sqrtShapeMinusHalf, but k is still
        // non-negative.
        k = t * t;
        // t = f/2 + sqrt(a - 0.5). When f >= 0, t >= sqrtShapeMinusHalf and t*t is accepted with no
        // further test.
        if (f >= 0d) { return k / lambda; }
        // s is reused as a fresh uniform. The same value is also used by the squeeze test further
        // down.
        s = rand() / 32767d;
        // f is negative here, so f^3 is negative, and quickAcceptBound*s is at most 0. Example
        // with a = 4.5, f = -1 and s = 0.5: -9.17 <= -1, so t*t is accepted.
        if (quickAcceptBound * s <= f * f * f) { return k / lambda;} //i.e. ACCEPT t*t
        
        //c        Squeeze acceptance.That is, if k*(ln(w)+C1) is greater than C5*(k-H0), ACCEPT.
        //c        The if statement below performs the squeeze acceptance step.Programers who
        //c        are fine - tuning the generator to a specific compiler can comment - out the
        //c        if and take a chance on rejecting on t*t
        if (a != lastShapeSqueeze)
        {
            // Second cache, keyed by lastShapeSqueeze rather than lastShapeStep1. The squeeze
            // constants are computed only when both quick tests above have failed.
            lastShapeSqueeze = a;
            // inverseShape feeds only q0's polynomial below. q0 and the three constants are reused
            // in step 2 without being recomputed.
            inverseShape = 1d / a;
            // Horner evaluation of a polynomial in 1/a, from the innermost coefficient outward;
            // the result multiplies inverseShape once more at the end.
            q0 = ((((((((q9 * inverseShape + q8) * inverseShape + q7) * inverseShape + q6) * inverseShape + q5) * inverseShape + q4) * inverseShape + q3) * inverseShape + q2) * inverseShape + q1) * inverseShape;
            // Three ranges of a pick candidateCentre, candidateSpread and hatFactor: a above 13.022,
            // a in (3.686, 13.022], and a at or below 3.686.
            if (a>3.686)
            {
                if (a >13.022)
                {
                    // Above 13.022, candidateCentre and candidateSpread are fixed, and only
                    // hatFactor depends on a.
                    candidateCentre = 1.77;
                    candidateSpread = 0.75;
                    hatFactor = 0.1515 / sqrtShapeMinusHalf;
                }
                else
                {
                    // Example a = 4.5: candidateCentre = 4*0.0076 + 1.654 = 1.6844,
                    // candidateSpread = 1.68/2 + 0.275 = 1.115, hatFactor = 0.062/2 + 0.024 =
                    // 0.055.
                    candidateCentre = shapeMinusHalf * 0.0076 + 1.654;
                    candidateSpread = 1.68 / sqrtShapeMinusHalf + 0.275;
                    hatFactor = 0.062 / sqrtShapeMinusHalf + 0.024;
                }
            }
            else
            {
                // Example a = 1: sqrtShapeMinusHalf is about 0.70711, so candidateCentre is about
                // 1.08111 and hatFactor is about 0.27577 - 0.079 + 0.01131 = 0.20809.
                candidateCentre = sqrtShapeMinusHalf + 0.463 - shapeMinusHalf * 0.178;
                candidateSpread = 1.235;
                hatFactor = 0.195 / sqrtShapeMinusHalf - 0.079 + sqrtShapeMinusHalf * 0.016;
            }
        }//fin test lastShapeSqueeze
        // t > 0 gives f > -2*sqrtShapeMinusHalf, so b > -1 and Math.Log(b + 1) is finite. For t <= 0
        // the squeeze is skipped and step 2 runs.
        if (t > 0d) {
            // With this b, b + 1 = t / sqrtShapeMinusHalf. So ln(b + 1) in h is the log of the
            // ratio between t and its centre.
            b = f / (sqrtShapeMinusHalf + sqrtShapeMinusHalf);
            // For |b| > 0.25, h is 2(a - 0.5)ln(1 + b) + q0 - sqrtShapeMinusHalf*f + f^2/4.
            // Otherwise the a1..a9 series in b is multiplied by z*f (= f^2/2) and by b, then q0 is
            // added.
            if(Math.Abs(b)> 0.25)
            {
                h = Math.Log(b + 1d) * (shapeMinusHalf + shapeMinusHalf) + (q0 - sqrtShapeMinusHalf * f + f * 0.25 * f);
            }
            else 
            {   h = ((((((((a9 * b + a8) * b + a7) * b + a6) * b + a5) * b + a4) * b + a3) * b + a2) * b + a1) * (z * f) * b + q0;
            }
            // Uses the s drawn just before the quick test. An s of exactly 1 makes Math.Log return
            // -Infinity, which accepts. A rejection falls through to step 2, and the normal
            // candidate is abandoned.
            if (Math.Log(1d - s) <= h) 
            { return k / lambda; }
        }//fin if t>0
        // c L17:Step 2: Candidate generation and test Acceptance
        do
        {
            // The innermost loop redraws candidates until f is above the fixed threshold. The
            // middle loop repeats until h is positive. The outer loop repeats until the hat test
            // at its foot passes.
            do
            {
                do   
                {
                    // expDeviate is an exponential deviate, -ln(u). It is a static field, so its
                    // last value outlives the call.
                    expDeviate = -Math.Log(rand() / 32767d);
                    s = rand() / 32767d;
                    // Maps s from its 0..1 scale to about -1..1. The magnitude is used in the
                    // final test, and the sign is captured as u.
                    s = s + s - 1d;

                    // s = 0 gives u = -1. Then s*u is 0 in the final test, which always passes
                    // when y is positive.
                    if (s > 0d) { u = 1d; } else { u = -1d; }//u=signe(s)
                    // Candidate centred on candidateCentre with spread candidateSpread; u gives it a
                    // random sign.
                    f = expDeviate * candidateSpread * u + candidateCentre;
                } while (f <= -0.718744837717190d);
                // Same transform as in the squeeze test, now applied to the step-2 candidate f.
                b = f / (sqrtShapeMinusHalf + sqrtShapeMinusHalf);

                if (Math.Abs(b) > 0.25)
                {
                    h = Math.Log(b + 1d) * (shapeMinusHalf + shapeMinusHalf) + (q0 - sqrtShapeMinusHalf * f + f * 0.25 * f);
                }
                else
                {
                    // Uses f*0.5*f rather than z*f because z still holds half of the normal
                    // deviate from step 1, not this candidate.
                    h = ((((((((a9 * b + a8) * b + a7) * b + a6) * b + a5) * b + a4) * b + a3) * b + a2) * b + a1) * (f * 0.5 * f) * b + q0;
                }
            } while (h <= 0d);
            // y is e^h - 1. The e1..e7 polynomial covers h <= 0.5, and h is known to be positive
            // here.
            if (h > 0.5) { y = Math.Exp(h) - 1d; }
            else { y = ((((((e7 * h + e6) * h + e5) * h + e4) * h + e3) * h + e2) * h + e1) * h; }
        }while(!(hatFactor * s * u <= Math.Exp(expDeviate - f * 0.5 * f) * y));
        // The accepted value has the same form as k above: (f/2 + sqrtShapeMinusHalf) squared.
        t = f * 0.5 + sqrtShapeMinusHalf;
        // t is rebuilt from the accepted step-2 f. The k and t from step 1 are discarded.
        return t * t / lambda;
    }

    /// <summary>
    /// Counts how many running sums of exponential deviates stay below the mean, which gives a
    /// Poisson deviate with that mean. A mean at or below 0 returns 0, the same as a legitimate
    /// zero draw.
    /// </summary>
    internal unsafe static int SamplePoisson(double *moy)
    {
        if (*moy<=0d){return 0;}//code erreur
        double a, b, f;
        // Zero draws are redrawn so that -Math.Log(f) stays finite. b starts as the first
        // exponential deviate.
        do { f = rand() / 32767d;} while (f == 0d);
        b = -Math.Log(f) + 0d;
        int h = 0;
        a = *moy; // on charge ce qu'il y a dans la cellule moy
        // The first deviate already reaches the mean, so no arrivals fit and the result is 0.
        if (0 < a && b >= a) {return 0; }
        double k;
        do
        {
            // Each pass keeps the previous sum in k and adds one deviate to b. The loop stops at
            // the first sum that reaches the mean. Example with mean 2: the sums are 0.7, 1.6 and
            // 2.2, so it stops on the third deviate and returns h = 2.
            h = h + 1;
            do { f = rand() / 32767d; } while (f == 0d);
            k = b;
            b = -Math.Log(f) + b;
            // The mean is read through the pointer again on every pass, not copied once.
            a = *moy;
        } while (!(k < a && b >= a));
        return h;
    }

    /// <summary>
    /// D is a scale: lambda = 1/D, so the gamma deviate is multiplied by D. Example: D = 2 and k =
    /// 3 call GenGamma(3, 0.5). A negative D gives a negative lambda and the -1 code. D = 0 gives
    /// an infinite lambda, which passes the check.
    /// </summary>
    internal static double SampleGammaScaled(double D, double k)
    {
        return GenGamma(k, 1 / D);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool CreationF3UC(string filename, ft* R, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool perio, int TailleMax)
    {
        // Forwards to the six-argument overload, filling in 255 and false. The bool result is
        // marshalled as one byte.
        return CreationF3UC(filename, R, 255, perio, TailleMax, false);
    }

    internal unsafe static cb* ElementAtGw(std.gw* a, ulong _Pos) //cb pour char
    {
        // Reads the 8-byte base address stored at a and adds _Pos times 144. Example: _Pos = 2
        // gives base + 288. The caller must keep _Pos inside the block.
        return (cb*)(144L * (long)_Pos + *(long*)a);
    }
    internal unsafe static void ReleaseGw(std.gw* a)
    {
        // Each Release, Apply and Copy method in this file passes its arguments to exactly one
        // other call and adds nothing.
        fjg(a);
    }

    internal unsafe static ca* ElementAtGx(std.gx* a, ulong _Pos)
    {
        // Stride 24: _Pos = 5 addresses base + 120.
        return (ca*)(24L * (long)_Pos + *(long*)a);
    }
    internal unsafe static void ReleaseGx(std.gx* a)
    {
        fjn(a);
    }
    internal unsafe static bz* ElementAtGy(std.gy* a, ulong _Pos)
    {
        // Stride 32.
        return (bz*)(32L * (long)_Pos + *(long*)a);
    }
    internal unsafe static void ReleaseGy(std.gy* a)
    {
        fju(a);
    }
    internal unsafe static bx* ElementAtGz(std.gz* a, ulong _Pos)
    {
        // Stride 20, so elements are packed at 20-byte steps: _Pos = 3 gives base + 60.
        return (bx*)(20L * (long)_Pos+ *(long*)a);
    }
    internal unsafe static void ReleaseGz(std.gz* a)
    {
        fkb(a);
    }
    internal unsafe static void ReleaseHa(std.ha* a)
    {
        fkg(a);
    }
    internal unsafe static void ReleaseHb(std.hb* a)
    {
        fkl(a);
    }
    internal unsafe static void ReleaseHc(std.hc* a)
    {
        fkr(a);
    }

    internal unsafe static void ApplyGmValue(std.gm* a, sbyte** _Val)
    {
        fbv(a, _Val);
    }
    internal unsafe static std.gc* ElementPtrGlItem(StateBlock* a, ulong _Pos)
    {
        // Same addressing, with a 24-byte stride.
        return (std.gc*)(24L * (long)_Pos + *(long*)a);
    }
    internal unsafe static ScalarNu* BindIteratorCu(ScalarNu* a, StateBlock* _This)
    {
        *(long*)a = (long)_This;
        return a;
    }
    internal unsafe static void ReleaseGl(StateBlock* a)
    {
        flx(a);
    }
    internal unsafe static std.gf* ElementPtrGhItem(QueueBlock* a, ulong _Pos)
    {
        return (std.gf*)(24L * (long)_Pos + *(long*)a);
    }
    internal unsafe static ScalarIota* BindIteratorCv(ScalarIota* a, QueueBlock* _This)
    {
        *(long*)a = (long)_This;
        return a;
    }
    internal unsafe static void ApplyGhValue(QueueBlock* a, std.gf* _Val)
    {
        fck(a, _Val);
    }
    internal unsafe static void ReleaseGh(QueueBlock* a)
    {
        fmb(a);
    }
    internal unsafe static ListBlock* ElementPtrGjItem(TableBlock* a, ulong _Pos)
    {
        return (ListBlock*)(24L * (long)_Pos + *(long*)a);
    }
    internal unsafe static ScalarLambda* BindIteratorCw(ScalarLambda* a, TableBlock* _This)
    {
        *(long*)a = (long)_This;
        return a;
    }
    internal unsafe static void ReleaseGj(TableBlock* a)
    {
        fmh(a);
    }
    internal unsafe static ContextBlock* ElementPtrGiItem(CacheBlock* a, ulong _Pos)
    {
        return (ContextBlock*)(24L * (long)_Pos + *(long*)a);
    }
    internal unsafe static ScalarKappa* BindIteratorCx(ScalarKappa* a, CacheBlock* _This)
    {
        *(long*)a = (long)_This;
        return a;
    }
    internal unsafe static void ReleaseGi(CacheBlock* a)
    {
        fmk(a);
    }
    internal unsafe static std.gd* ElementPtrGkItem(BufferBlock* a, ulong _Pos)
    {
        return (std.gd*)(24L * (long)_Pos + *(long*)a);
    }
    internal unsafe static ScalarMu* BindIteratorCy(ScalarMu* a, BufferBlock* _This)
    {
        *(long*)a = (long)_This;
        return a;
    }
    internal unsafe static void ReleaseGk(BufferBlock* a)
    {
        fmn(a);
    }
    internal unsafe static HeapBlock* ElementPtrGfItem(std.gf* a, ulong _Pos)
    {
        // The product is formed as an unsigned 64-bit value and then converted to long. For any
        // _Pos whose product fits in a long, this gives the same address as the signed form used
        // elsewhere.
        return (HeapBlock*)((long)(_Pos * 24ul) + *(long*)a);
    }
    internal unsafe static ScalarEpsilon* BindIteratorCz(ScalarEpsilon* a, std.gf* _This)
    {
        *(long*)a = (long)_This;
        return a;
    }
    internal unsafe static void ReleaseGf(std.gf* a)
    {
        fnn(a);
    }
    internal unsafe static HandleBlock* ElementPtrGgItem(ListBlock* a, ulong _Pos)
    {
        return (HandleBlock*)((long)(_Pos * 24ul) + *(long*)a);
    }
    internal unsafe static ScalarEta* BindIteratorDa(ScalarEta* a, ListBlock* _This)
    {
        *(long*)a = (long)_This;
        return a;
    }
    internal unsafe static void ReleaseGg(ListBlock* a)
    {
        fnq(a);
    }
    internal unsafe static uint* ElementPtrHoUint(HandleBlock* a, ulong _Pos)
    {
        // Stride 4, one uint per step.
        return (uint*)(4L * (long)_Pos + *(long*)a);
    }
    internal unsafe static ScalarGamma* BindIteratorDb(ScalarGamma* a, HandleBlock* _This)
    {
        *(long*)a = (long)_This;
        return a;
    }
    internal unsafe static std.ga* ElementPtrGeItem(ContextBlock* a, ulong _Pos)
    {
        return (std.ga*)((long)(_Pos * 24ul) + *(long*)a);
    }
    internal unsafe static ScalarZeta* BindIteratorDc(ScalarZeta* a, ContextBlock* _This)
    {
        *(long*)a = (long)_This;
        return a;
    }
    internal unsafe static void ReleaseGe(ContextBlock* a)
    {
        fnu(a);
    }
    internal unsafe static std.fy* ElementPtrGcItem(std.gc* a, ulong _Pos)
    {
        return (std.fy*)((long)(_Pos * 24ul) + *(long*)a);
    }
    internal unsafe static ScalarXi* BindIteratorDd(ScalarXi* a, std.gc* _This)
    {
        *(long*)a = (long)_This;
        return a;
    }
    internal unsafe static void ReleaseGc(std.gc *a)
    {
        fnx(a);
    }
    internal unsafe static byte* ElementPtrGbByte(HeapBlock* a, ulong _Pos)
    {
        // Stride 1: _Pos is a plain byte offset from the base.
        return (byte*)((long)(_Pos)+ *(long*)a);
    }
    internal unsafe static ScalarAlpha* BindIteratorDe(ScalarAlpha* a, HeapBlock* _This)
    {
        *(long*)a = (long)_This;
        return a;
    }
    internal unsafe static void ApplyGbValue(HeapBlock* a, byte* _Val)
    {
        fex(a, _Val);
    }
    internal unsafe static void ReleaseGb(HeapBlock* a)
    {
        fow(a);
    }
    internal unsafe static std.hp* IdentityHp(std.hp* a)
    {
        // Returns its argument unchanged. IdentityHq, IdentityHr and IdentityHs do the same.
        return a;
    }
    internal unsafe static int* ElementPtrGaInt(std.ga* a, ulong _Pos)
    {
        // Stride 4, one int per step.
        return (int*)((long)(_Pos * 4ul) + *(long*)a);
    }
    internal unsafe static ScalarBeta* BindIteratorDf(ScalarBeta* a, std.ga* _This)
    {
        *(long*)a = (long)_This;
        return a;
    }
    internal unsafe static void ApplyGaValue(std.ga* a, int* _Val)
    {
        ffj(a, _Val);
    }
    internal unsafe static void ReleaseGa(std.ga* a)
    {
        fpd(a);
    }
    internal unsafe static std.hq* IdentityHq(std.hq* a)
    {
        return a;
    }
    internal unsafe static std.fz* ElementPtrGdItem(std.gd* a, ulong _Pos)
    {
        return (std.fz*)((long)(_Pos * 24ul) + *(long*)a);
    }
    internal unsafe static ScalarTheta* BindIteratorDg(ScalarTheta* a, std.gd* _This)
    {
        *(long*)a = (long)_This;
        return a;
    }
    internal unsafe static void ApplyGdValue(std.gd* a, std.fz* _Val)
    {
        ffw(a, _Val);
    }
    internal unsafe static void ReleaseGd(std.gd* a)
    {
        fpk(a);
    }
    internal unsafe static double* ElementPtrFzDouble(std.fz* a, ulong _Pos)
    {
        // Stride 8, one double per step.
        return (double*)((long)_Pos * 8L + (*(long*)a));
    }
    internal unsafe static ScalarDelta* BindIteratorDh(ScalarDelta* a, std.fz* _This)
    {
        *(long*)a = (long)_This;
        return a;
    }
    internal unsafe static void ApplyFzValue(std.fz* a, double* _Val)
    {
        fgg(a, _Val);
    }
    internal unsafe static void ApplyFzValueAlt(std.fz* a, double* _Val)
    {
        // Same signature as ApplyFzValue, but hands the arguments to fgi rather than fgg.
        fgi(a, _Val);
    }
    internal unsafe static void ReleaseFz(std.fz* a)
    {
        fpq(a);
    }
    internal unsafe static std.hr* IdentityHr(std.hr* a)
    {
        return (a);
    }
    internal unsafe static CompX* ElementPtrFyCompX(std.fy* a, ulong _Pos)
    {
        // Stride 16, one CompX per step.
        return (CompX*)((long)(_Pos * 16ul) + (*(long*)a));
    }
    internal unsafe static ScalarOmicron* BindIteratorDi(ScalarOmicron* a, std.fy* _This)
    {
        *(long*)a = (long)_This;
        return a;
    }
    internal unsafe static void ReleaseFy(std.fy* a)
    {
        fpw(a);
    }
    internal unsafe static std.hs* IdentityHs(std.hs* a)
    {
        return (a);
    }

    internal unsafe static CompX* ElementPtrCompX(fx* a, long index)
    {
        // The index is a signed long, so a negative index yields an address before the base.
        return (CompX*)(16L * index + *(long*)a);
    }
    internal unsafe static double* ElementPtrDouble(fw* a, long index)
    {
        return (double*)(8L * index + *(long*)a);
    }
    internal unsafe static void FreeDoubleBuffer(fw* a)
    {
        // A zero base address means there is nothing to release. Otherwise the address is passed
        // to delete with 8, the element size this buffer uses.
        ulong _Ptr = (ulong)(*(long*)a);
        if (_Ptr != 0) { delete((void*)_Ptr, 8); }
    }
    internal unsafe static float* ElementPtrFloat(fv* a, long index)
    {
        return (float*)(4L*index + *(long*)a);
    }

    internal unsafe static int* ElementPtrInt(fu* a, long index)
    {
        return (int*)(4L * index + *(long*)a);
}
    internal unsafe static void FreeIntBuffer(fu* a)
    {
        ulong _Ptr = (ulong)(*(long*)a);
        // Same pattern, with element size 4.
        if (_Ptr != 0){delete((void*)_Ptr, 4); }
    }
    internal unsafe static byte* ElementPtrByte(ft* a, long index)
    {
        return (byte*)((long)index+ *(long*)a);
    }
    internal unsafe static void FreeByteBuffer(ft* a)
    {
        ulong _Ptr = (ulong)(*(long*)a);
        // Same pattern, with element size 1.
        if (_Ptr != 0) { delete((void*)_Ptr, 1); }
    }
    internal unsafe static CompX *ElementPtrCompXAt(fm* a, int index)
    {
        // The int index is widened by multiplying it with 16L, so the product is computed in 64
        // bits.
        return (CompX*)(16L * index + *(long*)a);
    }
    internal unsafe static double *ElementPtrDoubleAt(fl* a, int index)
    {
        return (double*)(8L * index + *(long*)a);
    }
    internal unsafe static void FreeDoubleArray(fl* a)
    {
        ulong _Ptr = (ulong)(*(long*)a);
        // Unlike the Free*Buffer methods, no element size is passed with the address.
        if (_Ptr != 0) { iqr((void*)_Ptr); }
    }
    // iqr == free !
    internal unsafe static float *ElementPtrFloatAt(fk* a, int index)
    {
        return (float*)(4L*index + *(long *)a);
    }
    internal unsafe static int* ElementPtrIntAt(fj* a, int index)
    {
        return (int*)(4L*index + *(long*)a);
    }
    internal unsafe static void FreeIntArray(fj* a)
    {
        ulong _Ptr = (ulong)(*(long*)a);
        if (_Ptr != 0) { iqr((void*)_Ptr); }
    }
    internal unsafe static byte* ElementPtrByteAt(fi* a, int index)
    {
        return (byte*)((long)index + *(long*)a);
    }
    internal unsafe static void FreeByteArray(fi* a)
    {
        ulong _Ptr = (ulong)(*(long*)a);
        if (_Ptr != 0) { iqr((void*)_Ptr); }
    }
    internal unsafe static double* ElementPtrDoubleVec(fe* a, int index)
    {
        return (double*)(8L*index + *(long*)a);
    }
    internal unsafe static void FreeDoubleVector(fe* a)
    {
        ulong _Ptr = (ulong)(*(long*)a);
        if (_Ptr != 0) { iqr((void*)_Ptr); }
    }
    internal unsafe static byte* ElementPtrByteVec(fb* a, int index)
    {
        // The int index is added to the long base without scaling, since each element is one byte.
        return (byte*)(index + *(long*)a);
    }
    internal unsafe static void FreeByteVector(fb* a)
    {
        ulong _Ptr = (ulong)(*(long*)a);
        if (_Ptr != 0) { iqr((void*)_Ptr); }
    }

    internal unsafe static void DestroyIo(std.io *a)
    {
    }
    internal unsafe static void DestroyIt(std.it* a)
    {
    }
    internal unsafe static void DestroyIx(std.ix* a)
    {
    }
    internal unsafe static cb** DataPtrIy(std.iy* a)
    {
        // Returns the address of a itself, reinterpreted as a pointer to a pointer. This treats
        // the first 8 bytes of a as the data slot.
        return (cb**)a;
    }
    internal unsafe static cb** DataPtrIyAlt(std.iy* a)
    {
        return (cb**)a;
    }
    internal unsafe static std.iz* AllocatorIy(std.iy* a)
    {
        // The Allocator and ValuePtr casts return the same address as a, only under another
        // pointer type.
        return (std.iz*)a;
    }
    internal unsafe static void InitIy(std.iy* a, std.iz* _Al)
    {
    }
    internal unsafe static ca** DataPtrJa(std.ja* a)
    {
        return (ca**)a;
    }
    internal unsafe static ca** DataPtrJaAlt(std.ja* a)
    {
        return (ca**)a;
    }
    internal unsafe static std.jb* AllocatorJa(std.ja* a)
    {
        return (std.jb*)a;
    }
    internal unsafe static void InitJa(std.ja* a, std.jb* _Al)
    {
    }
    internal unsafe static bz** DataPtrJc(std.jc* a)
    {
        return (bz**)a;
    }
    internal unsafe static bz** DataPtrJcAlt(std.jc* a)
    {
        return (bz**)a;
    }
    internal unsafe static std.jd* AllocatorJc(std.jc* a)
    {
        return (std.jd*)a;
    }
    internal unsafe static void InitJc(std.jc* a, std.jd* _Al)
    {
    }
    internal unsafe static bx** DataPtrJe(std.je* a)
    {
        return (bx**)a;
    }
    internal unsafe static bx** DataPtrJeAlt(std.je* a)
    {
        return (bx**)a;
    }
    internal unsafe static std.jf* AllocatorJe(std.je* a)
    {
        return (std.jf*)a;
    }
    internal unsafe static void InitJe(std.je* a, std.jf* _Al)
    {
    }
    internal unsafe static std.jh* AllocatorJg(std.jg* a)
    {
        return (std.jh*)a;
    }
    internal unsafe static void InitJg(std.jg* a, std.jh* _Al)
    {
    }
    internal unsafe static std.jj* AllocatorJi(std.ji* a)
    {
        return (std.jj*)a;
    }
    internal unsafe static void InitJi(std.ji* a, std.jj* _Al)
    {
    }
    internal unsafe static std.jm* AllocatorJl(std.jl* a)
    {
        return (std.jm*)a;
    }
    internal unsafe static void InitJl(std.jl* a, std.jm* _Al)
    {
    }
    internal unsafe static std.jq* AllocatorJp(std.jp* a)
    {
        return (std.jq*)a;
    }
    internal unsafe static void AssignRangeGm(std.gm* a, sbyte** A_0, sbyte** A_1)
    {
    }
    internal unsafe static std.gc** DataPtrJr(std.jr *a)
    {
        return (std.gc**)a;
    }
    internal unsafe static std.gc** DataPtrJrAlt(std.jr *a)
    {
        return (std.gc**)a;
    }
    internal unsafe static std.js* AllocatorJr(std.jr *a)
    {
        return (std.js*)a;
    }
    internal unsafe static std.gd** DataPtrJt(std.jt* a)
    {
        return (std.gd**)a;
    }
    internal unsafe static std.gd** DataPtrJtAlt(std.jt* a)
    {
        return (std.gd**)a;
    }
    internal unsafe static std.ju* AllocatorJt(std.jt* a)
    {
        return (std.ju*)a;
    }
    internal unsafe static ListBlock** DataPtrJv(std.jv *a)
    {
        return (ListBlock**)a;
    }
    internal unsafe static ListBlock** DataPtrJvAlt(std.jv *a)
    {
        return (ListBlock**)a;
    }
    internal unsafe static std.jw* AllocatorJv(std.jv *a)
    {
        return (std.jw*)a;
    }
    internal unsafe static ContextBlock** DataPtrJx(std.jx *a)
    {
        return (ContextBlock**)a;
    }
    internal unsafe static ContextBlock** DataPtrJxAlt(std.jx *a)
    {
        return (ContextBlock**)a;
    }
    internal unsafe static std.jy* AllocatorJx(std.jx *a)
    {
        return (std.jy*)a;
    }
    internal unsafe static std.ka* CopyAllocatorKa(std.ka* a, std.ka* _Al)
    {
        // Returns a and ignores _Al.
        return a;
    }
    internal unsafe static std.gf** DataPtrKb(std.kb *a)
    {
        return (std.gf**)a;
    }
    internal unsafe static std.gf** DataPtrKbAlt(std.kb *a)
    {
        return (std.gf**)a;
    }
    internal unsafe static std.ka* AllocatorKb(std.kb *a)
    {
        return (std.ka*)a;
    }
    internal unsafe static std.ka* AllocatorKbAlt(std.kb *a)
    {
        return (std.ka*)a;
    }
    internal unsafe static void InitKb(std.kb* a, std.ka* _Al)
    {
    }
    internal unsafe static void AssignRangeGh(QueueBlock* a, std.gf* A_0, std.gf* A_1)
    {
    }
    internal unsafe static uint** DataPtrKc(std.kc *a)
    {
        return (uint**)a;
    }
    internal unsafe static uint** DataPtrKcAlt(std.kc *a)
    {
        return (uint**)a;
    }
    internal unsafe static HandleBlock** DataPtrKd(std.kd *a)
    {
        return (HandleBlock**)a;
    }
    internal unsafe static HandleBlock** DataPtrKdAlt(std.kd *a)
    {
        return (HandleBlock**)a;
    }
    internal unsafe static std.ke* AllocatorKd(std.kd *a)
    {
        return (std.ke*)a;
    }
    internal unsafe static HeapBlock** DataPtrKf(std.kf *a)
    {
        return (HeapBlock**)a;
    }
    internal unsafe static HeapBlock** DataPtrKfAlt(std.kf *a)
    {
        return (HeapBlock**)a;
    }
    internal unsafe static std.kg* AllocatorKf(std.kf *a)
    {
        return (std.kg*)a;
    }
    internal unsafe static std.ga** DataPtrKh(std.kh *a)
    {
        return (std.ga**)a;
    }
    internal unsafe static std.ga** DataPtrKhAlt(std.kh *a)
    {
        return (std.ga**)a;
    }
    internal unsafe static std.ki* AllocatorKh(std.kh *a)
    {
        return (std.ki*)a;
    }
    internal unsafe static std.fz** DataPtrKj(std.kj *a)
    {
        return (std.fz**)a;
    }
    internal unsafe static std.fz** DataPtrKjAlt(std.kj *a)
    {
        return (std.fz**)a;
    }
    internal unsafe static std.kk* AllocatorKj(std.kj *a)
    {
        return (std.kk*)a;
    }
    internal unsafe static void ResetKj(std.kj *a)
    {
    }
    internal unsafe static std.fy** DataPtrKl(std.kl *a)
    {
        return (std.fy**)a;
    }
    internal unsafe static std.fy** DataPtrKlAlt(std.kl *a)
    {
        return (std.fy**)a;
    }
    internal unsafe static std.km* AllocatorKl(std.kl *a)
    {
        return (std.km*)a;
    }
    internal unsafe static byte** DataPtrKn(std.kn *a)
    {
        return (byte**)a;
    }
    internal unsafe static byte** DataPtrKnAlt(std.kn *a)
    {
        return (byte**)a;
    }
    internal unsafe static std.hp* AllocatorKn(std.kn *a)
    {
        return (std.hp*)a;
    }
    internal unsafe static void InitKn(std.kn* a, std.hp* _Al)
    {
    }
    internal unsafe static int** DataPtrKo(std.ko *a)
    {
        return (int**)a;
    }
    internal unsafe static int** DataPtrKoAlt(std.ko *a)
    {
        return (int**)a;
    }
    internal unsafe static std.hq* AllocatorKo(std.ko *a)
    {
        return (std.hq*)a;
    }
    internal unsafe static void InitKo(std.ko* a, std.hq* _Al)
    {
    }
    internal unsafe static std.hr* CopyAllocatorHr(std.hr* a, std.hr* _Al)
    {
        return a;
    }
    internal unsafe static double** DataPtrKq(std.kq *a)
    {
        return (double**)a;
    }
    internal unsafe static double** DataPtrKqAlt(std.kq *a)
    {
        return (double**)a;
    }
    internal unsafe static std.hr* AllocatorKq(std.kq *a)
    {
        return (std.hr*)a;
    }
    internal unsafe static std.hr* AllocatorKqAlt(std.kq *a)
    {
        return (std.hr*)a;
    }
    internal unsafe static void InitKq(std.kq* a, std.hr* _Al)
    {
    }
    internal unsafe static CompX** DataPtrKr(std.kr *a)
    {
        return (CompX**)a;
    }
    internal unsafe static CompX** DataPtrKrAlt(std.kr *a)
    {
        return (CompX**)a;
    }
    internal unsafe static std.hs* AllocatorKr(std.kr* a)
    {
        return (std.hs*)a;
    }

    internal unsafe static void AssignRangeGb(HeapBlock* a, byte* A_0, byte* A_1)
    {
    }
    internal unsafe static void AssignRangeGa(std.ga *a, int* A_0, int* A_1)
    {
    }
    internal unsafe static void AssignRangeGd(std.gd *a, std.fz* A_0, std.fz* A_1)
    {
    }
    internal unsafe static void CopyFzRange(std.gd* a, std.fz* _First, std.fz* _Last)
    {
        // a is reinterpreted as std.kk* before it is passed along with the range.
        ghs(_First, _Last, (std.kk*)a);
    }
    internal unsafe static void AssignRangeFz(std.fz* a, double* A_0, double* A_1)
    {
    }
    internal unsafe static void DestroyBxty(std.ix._Bxty *a)
    {
    }
    internal unsafe static std.kt* CopyAllocatorKt(std.kt* a, std.kt* _Al)
    {
        return a;
    }
    internal unsafe static std.ix* BaseIo(std.io *a)
    {
        return (std.ix*)a;
    }
    internal unsafe static std.ix* BaseIoAlt(std.io *a)
    {
        return (std.ix*)a;
    }
    internal unsafe static std.kt* AllocatorIo(std.io *a)
    {
        return (std.kt*)a;
    }
    internal unsafe static std.kt* AllocatorIoAlt(std.io *a)
    {
        return (std.kt*)a;
    }
    internal unsafe static void TidyIo(std.io *a)
    {
    }
    internal unsafe static ulong MaxFaSize(std.fa* a)
    {
        // Always 2^63 - 1, whatever a points to.
        return 9223372036854775807ul;
    }
    internal unsafe static ulong* MaxUlongPtr(ulong* _Left, ulong* _Right)
    {
        // Returns the pointer to the larger value. A tie returns _Left.
        return *_Left >= *_Right ? _Left : _Right;
    }
    internal unsafe static sbyte* AllocateBytes(std.kt* a, ulong _Count)
    {
        void* b;
        // Requests of 4096 bytes or more go to her, smaller non-zero requests go to @new, and zero
        // returns null. Example: 100 uses @new and 4096 uses her.
        if (_Count >= 4096ul) { b = her(_Count); }
        else if (_Count != 0ul) { b = @new(_Count); }
        else { b = null; }
        return (sbyte*)b;
    }

    internal unsafe static std.iz* AllocatorKw(std.kw *a)
    {
        return (std.iz*)a;
    }
    internal unsafe static std.kx* ValuePtrIy(std.iy *a)
    {
        return (std.kx*)a;
    }
    internal unsafe static std.kx* ValuePtrIyAlt(std.iy *a)
    {
        return (std.kx*)a;
    }
    internal unsafe static void TidyIy(std.iy *a)
    {
    }
    internal unsafe static void AssignRangeGw(std.gw *a, cb* _First, cb* _Last)
    {
    }
    internal unsafe static std.jb* AllocatorKy(std.ky *a)
    {
        return (std.jb*)a;
    }
    internal unsafe static std.kz* ValuePtrJa(std.ja *a)
    {
        return (std.kz*)a;
    }
    internal unsafe static std.kz* ValuePtrJaAlt(std.ja *a)
    {
        return (std.kz*)a;
    }
    internal unsafe static void TidyJa(std.ja *a)
    {
    }
    internal unsafe static void AssignRangeGx(std.gx *a, ca* _First, ca* _Last)
    {
    }

    internal unsafe static std.jd* AllocatorLa(std.la *a)
    {
        return (std.jd*)a;
    }

    internal unsafe static std.lb* ValuePtrJc(std.jc *a)
    {
        return (std.lb*)a;
    }
    internal unsafe static std.lb* ValuePtrJcAlt(std.jc *a)
    {
        return (std.lb*)a;
    }
    internal unsafe static void TidyJc(std.jc *a)
    {
    }
    internal unsafe static void AssignRangeGy(std.gy *a, bz* _First, bz* _Last)
    {
    }
    internal unsafe static std.jf* AllocatorLc(std.lc *a)
    {
        return (std.jf*)a;
    }
    internal unsafe static std.ld* ValuePtrJe(std.je *a)
    {
        return (std.ld*)a;
    }
    internal unsafe static std.ld* ValuePtrJeAlt(std.je *a)
    {
        return (std.ld*)a;
    }
    internal unsafe static void TidyJe(std.je *a)
    {
    }
    internal unsafe static void AssignRangeGz(std.gz *a, bx* _First, bx* _Last)
    {
    }
    internal unsafe static std.jh* AllocatorLe(std.le *a)
    {
        return (std.jh*)a;
    }
    internal unsafe static bw** DataPtrJg(std.jg *a)
    {
        return (bw**)a;
    }
    internal unsafe static void TidyJg(std.jg *a)
    {
    }
    internal unsafe static void AssignRangeHa(std.ha *a, bw* _First, bw* _Last)
    {
    }
    internal unsafe static std.jj* AllocatorLf(std.lf *a)
    {
        return (std.jj*)a;
    }
    internal unsafe static bv** DataPtrJi(std.ji *a)
    {
        return (bv**)a;
    }
    internal unsafe static void TidyJi(std.ji *a)
    {
    }
    internal unsafe static void AssignRangeHb(std.hb *a, bv* _First, bv* _Last)
    {
    }
    internal unsafe static std.jm* AllocatorLg(std.lg *a)
    {
        return (std.jm*)a;
    }
    internal unsafe static bu** DataPtrJl(std.jl *a)
    {
        return (bu**)a;
    }
    internal unsafe static void TidyJl(std.jl *a)
    {
    }
    internal unsafe static void AssignRangeHc(std.hc *a, bu* _First, bu* _Last)
    {
    }

    internal unsafe static std.jq* AllocatorLk(std.lk* a)
    {
        return (std.jq*)a;
    }
    internal unsafe static std.ll* ValuePtrJp(std.jp *a)
    {
        return (std.ll*)a;
    }
    internal unsafe static std.js* AllocatorLm(std.lm *a)
    {
        return (std.js*)a;
    }
    internal unsafe static std.ln* ValuePtrJr(std.jr *a)
    {
        return (std.ln*)a;
    }
    internal unsafe static std.ln* ValuePtrJrAlt(std.jr *a)
    {
        return (std.ln*)a;
    }
    internal unsafe static void AssignJr(std.jr *a, std.jr *_Right)
    {
    }
    internal unsafe static void TidyJr(std.jr *a)
    {
    }
    internal unsafe static std.ju* AllocatorLo(std.lo *a)
    {
        return (std.ju*)a;
    }
    internal unsafe static std.lp* ValuePtrJt(std.jt *a)
    {
        return (std.lp*)a;
    }
    internal unsafe static std.lp* ValuePtrJtAlt(std.jt *a)
    {
        return (std.lp*)a;
    }
    internal unsafe static void AssignJt(std.jt *a, std.jt *_Right)
    {
    }
    internal unsafe static void TidyJt(std.jt *a)
    {
    }
    internal unsafe static std.jw* AllocatorLq(std.lq *a)
    {
        return (std.jw*)a;
    }
    internal unsafe static std.lr* ValuePtrJv(std.jv *a)
    {
        return (std.lr*)a;
    }
    internal unsafe static std.lr* ValuePtrJvAlt(std.jv *a)
    {
        return (std.lr*)a;
    }
    internal unsafe static void AssignJv(std.jv *a, std.jv *_Right)
    {
    }
    internal unsafe static void TidyJv(std.jv *a)
    {
    }
    internal unsafe static std.jy* AllocatorLs(std.ls *a)
    {
        return (std.jy*)a;
    }
    internal unsafe static std.lt* ValuePtrJx(std.jx *a)
    {
        return (std.lt*)a;
    }
    internal unsafe static std.lt* ValuePtrJxAlt(std.jx *a)
    {
        return (std.lt*)a;
    }
    internal unsafe static void AssignJx(std.jx *a, std.jx *_Right)
    {
    }
    internal unsafe static void TidyJx(std.jx *a)
    {
    }
    internal unsafe static std.ka* AllocatorLu(std.lu *a)
    {
        return (std.ka*)a;
    }
    internal unsafe static std.ka* AllocatorLuAlt(std.lu *a)
    {
        return (std.ka*)a;
    }
    internal unsafe static std.lv* ValuePtrKb(std.kb *a)
    {
        return (std.lv*)a;
    }
    internal unsafe static std.lv* ValuePtrKbAlt(std.kb *a)
    {
        return (std.lv*)a;
    }
    internal unsafe static void AssignKb(std.kb *a, std.kb *_Right)
    {
    }
    internal unsafe static void TidyKb(std.kb *a)
    {
    }
    internal unsafe static void CopyGcRange(StateBlock *a, std.gc* _First, std.gc* _Last)
    {
        // a is reinterpreted as the allocator type that gii takes.
        gii(_First, _Last, (std.js*)a);
    }
    internal unsafe static void CopyGfRange(QueueBlock* a, std.gf * _First, std.gf * _Last)
    {
        gij(_First, _Last, (std.ka*)a);
    }
    internal unsafe static ulong MaxGhCount(QueueBlock* a)
    {
        // This is the largest count whose size in 24-byte elements fits in a ulong: 24 *
        // 768614336404564650 = 18446744073709551600.
        return 768614336404564650ul;
    }
    internal unsafe static std.gf* AllocateGfItems(std.ka* a, ulong _Count)
    {
        ulong b = _Count * 24ul;
        // A larger count would make _Count*24 wrap around. Forcing b to ulong.MaxValue sends the
        // request to her with the largest size instead.
        if (768614336404564650ul < _Count) { b = ulong.MaxValue; }
        void* f;
        // Same size rule as AllocateBytes. Example: 10 items need 240 bytes and use @new, while
        // 200 items need 4800 bytes and use her.
        if (b >= 4096ul) { f = her(b); }
        else if (b != 0ul) { f = @new(b); }
        else { f = null; }
        return (std.gf*)f;
    }
    internal unsafe static void CopyGgRange(TableBlock* a, ListBlock * _First, ListBlock * _Last)
    {
        // a is reinterpreted as std.jw* for gil. CopyGeRange and CopyGdRange follow the same
        // pattern with their own types.
        gil(_First, _Last, (std.jw*)a);
    }
    internal unsafe static void CopyGeRange(CacheBlock* a, ContextBlock* _First, ContextBlock * _Last)
    {
        gim(_First, _Last, (std.jy*)a);
    }
    internal unsafe static void CopyGdRange(BufferBlock* a, std.gd* _First, std.gd* _Last)
    {
        gin(_First, _Last, (std.ju*)a);
    }

    internal unsafe static std.lw* ValuePtrKc(std.kc* a)
    {
        // Like the other ValuePtr methods, this returns a's own address under a new type.
        return (std.lw*)a;
    }
    internal unsafe static std.lw* ValuePtrKcAlt(std.kc* a)
    {
        return (std.lw*)a;
    }
    internal unsafe static std.lx* AllocatorKc(std.kc* a)
    {
        return (std.lx*)a;
    }
    internal unsafe static std.ke* AllocatorLy(std.ly *a)
    {
        // Returns a unchanged, typed as std.ke*.
        return (std.ke*)a;
    }

    internal unsafe static std.lz* ValuePtrKd(std.kd* a)
    {
        // Reinterprets a as std.lz*; the Alt variant below is identical.
        return (std.lz*)a;
    }
    internal unsafe static std.lz* ValuePtrKdAlt(std.kd* a)
    {
        return (std.lz*)a;
    }
    internal unsafe static void AssignKd(std.kd *a, std.kd *_Right)
    {
    }
    /// <summary>
    /// Empty body, like the other Tidy methods.
    /// </summary>
    internal unsafe static void TidyKd(std.kd *a)
    {
    }
}
