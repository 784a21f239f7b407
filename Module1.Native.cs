/*
 * Declares, as static extern methods with no managed body, the entry points that callers use with
 * raw pointers to the native containers and with managed objects such as Bitmap, StreamWriter,
 * string and PARAMMODULEOBJ. Every declaration carries the same flags: MethodImplOptions.Unmanaged
 * marks the body as native code, PreserveSig keeps the signature exactly as written, and
 * SuppressUnmanagedCodeSecurity drops the per-call permission stack walk that .NET Framework would
 * otherwise make. Results can only come back through pointer arguments, through out-pointers such
 * as W and H, or as a returned pointer, bool or Bitmap. No fields are declared here, so no state
 * is shared on the managed side and any call order is set by the callers.
 */
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security;

// The native half of the mixed program: functions that allocate, load, save, resize and render the
// native containers, and the C++ library and C runtime internals. Declared only; their bodies live
// in the native half, which is not part of this build.
internal unsafe partial class Module1
{
	/// <summary>
	/// std.EgItem and Native.EgItem are distinct types that share a short name, so the two eht
	/// overloads are told apart only by pointer type. Pass a pointer of the fully qualified type,
	/// since an unqualified EgItem resolves through whatever using directives and namespaces are in
	/// scope and may pick the other overload or fail to compile.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void eht(std.EgItem* a);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void eht(Native.EgItem* a);

	/// <summary>
	/// fqu takes an untyped void pointer, so the compiler accepts any pointer here and checks
	/// nothing about what it points at; the same holds for iqr further down.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void fqu(void* a);

	/// <summary>
	/// Many names below come in one shape: a function taking a container pointer a plus a pointer
	/// _Val, and another taking a alone. For dpi the container is std.SbytePtrVector and _Val is
	/// sbyte**, the address of one C string pointer, so the caller passes the address of an sbyte*
	/// variable, such as one holding a value from Module1.CString.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void dpi(std.SbytePtrVector* a, sbyte** _Val);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void dvv(std.SbytePtrVector* a);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void dws(std.DbVector* a);

	/// <summary>
	/// dpz pairs a std.CvVector with a std.CtVector, and dyk below also takes std.CtVector. The
	/// Native namespace defines its own CtVector, used by V2UCToBmp and BmpToV2UC, and pointers to
	/// the two types do not convert into each other.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void dpz(std.CvVector* a, std.CtVector* _Val);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void dww(std.CvVector* a);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void dxa(std.CzVector* a);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void dxd(std.CwVector* a);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void dxg(std.DaVector* a);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void dyk(std.CtVector* a);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void dyn(std.CuItem* a);

	/// <summary>
	/// dsb mixes element types: its container is std.CsItem and its _Val points to std.CoItem,
	/// while dtj and eak below take Native.CoItem. Each pointer must match its declared namespace
	/// exactly.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void dsb(std.CsItem* a, std.CoItem* _Val);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void dyt(std.CsItem* a);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void dyy(std.CqVector* a);

	/// <summary>
	/// _Val here is a byte pointer. Every _Val parameter in this list is a pointer, so values
	/// always go by address and never by value.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void dsu(std.CpItem* a, byte* _Val);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void eae(std.CpItem* a);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void dtj(Native.CoItem* a, int* _Val);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void eak(Native.CoItem* a);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void dtv(Native.CrItem* a, Native.CoordinateValue* _Val);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void eaq(Native.CrItem* a);

	/// <summary>
	/// duk and dum share one signature, a Native.CoordinateValue pointer and a double pointer, so
	/// swapping one for the other compiles without complaint and only the name separates them.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void duk(Native.CoordinateValue* a, double* _Val);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void dum(Native.CoordinateValue* a, double* _Val);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void eaw(Native.CoordinateValue* a);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void ebd(Native.CmItem* a);

	/// <summary>
	/// ebj takes its offset as a signed 64-bit long, so a negative _Off is representable and an int
	/// offset widens implicitly.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void ebj(Native.BitPosition* a, long _Off);

	/// <summary>
	/// ebq returns void and receives a pointer named result, so any outcome reaches the caller only
	/// through result or the other pointers. _Where is passed by value as a copy, and _Count is
	/// unsigned, so a signed int needs an explicit cast.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void ebq(Native.EbHandle* a, Native.BitCursor* result, Native.BitPosition _Where, ulong _Count, bool* _Val);

	/// <summary>
	/// This run, and ghs to gin further down, share the parameters _First, _Last and _Al, with
	/// _First and _Last of the same element type. The names follow the C++ library convention of a
	/// half-open range [_First, _Last), and the type of _Al changes with the element type, so each
	/// call must use the function whose three types all match.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void epn(Native.CoItem* _First, Native.CoItem* _Last, Native.FjIterator* _Al);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void epz(Native.CoordinateValue* _First, Native.CoordinateValue* _Last, Native.FlIterator* _Al);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void eqg(Native.CqVector* _First, Native.CqVector* _Last, Native.EtIterator* _Al);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void eqh(Native.CtVector* _First, Native.CtVector* _Last, Native.FbIterator* _Al);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void eqi(Native.CuItem* _First, Native.CuItem* _Last, Native.ExIterator* _Al);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void eqj(Native.CsItem* _First, Native.CsItem* _Last, Native.EzIterator* _Al);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void eqk(Native.CrItem* _First, Native.CrItem* _Last, Native.EvIterator* _Al);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void eql(Native.CpItem* _First, Native.CpItem* _Last, Native.FgIterator* _Al);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void eqm(Native.EgItem* _First, Native.EgItem* _Last, Native.FeIterator* _Al);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void eqp(Native.CmItem* _First, Native.CmItem* _Last, Native.FoIterator* _Al);

	/// <summary>
	/// fbz and her each take a byte count as an unsigned 64-bit ulong and return an untyped
	/// pointer. A non-constant int needs an explicit cast, and casting a negative value wraps in
	/// unchecked code: (ulong)(-1) is 18446744073709551615.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* fbz(ulong _Bytes);

	/// <summary>
	/// exm, eiz, eja, exn and eiy share the shape of one container pointer of type Dr, Ds, Dt, Du
	/// or Dq followed by three int sizes W, H and Z. The block Resize overloads below take long
	/// instead, so a long value passed here must be cast down explicitly.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void exm(Dr* T, int W, int H, int Z);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void eiz(Ds* T, int W, int H, int Z);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void eja(Dt* T, int W, int H, int Z);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void exn(Du* T, int W, int H, int Z);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void eiy(Dq* T, int W, int H, int Z);

	/// <summary>
	/// exq through exv each pair a file name with a pointer to one container type: ByteHandle,
	/// IntHandle, FloatHandle, DoubleHandle, ByteBlock and IntBlock, in that order, each returning
	/// a bool. They share no common overload, so the caller picks the name that matches its
	/// container.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern bool exq(string fn, ByteHandle* R);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern bool exr(string fn, IntHandle* R);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern bool exs(string fn, FloatHandle* R);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern bool ext(string fn, DoubleHandle* R);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern bool exu(string fn, ByteBlock* R);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern bool exv(string fn, IntBlock* R);

	/// <summary>
	/// fjg through fkr each take one pointer to a different std type and return nothing.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void fjg(std.gw* a);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void fjn(std.gx* a);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void fju(std.gy* a);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void fkb(std.gz* a);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void fkg(std.ha* a);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void fkl(std.hb* a);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void fkr(std.hc* a);

	/// <summary>
	/// fbv, like dpi, takes _Val as sbyte**, so the address of a C string pointer is passed, not
	/// the string itself.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void fbv(std.gm* a, sbyte** _Val);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void flx(StateBlock* a);

	/// <summary>
	/// fck is the only function in this stretch that takes two pointers, a QueueBlock and a std.gf.
	/// fmb takes the QueueBlock on its own, and fnn takes the std.gf on its own.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void fck(QueueBlock* a, std.gf* _Val);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void fmb(QueueBlock* a);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void fmh(TableBlock* a);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void fmk(CacheBlock* a);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void fmn(BufferBlock* a);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void fnn(std.gf* a);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void fnq(ListBlock* a);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void fnu(ContextBlock* a);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void fnx(std.gc* a);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void fex(HeapBlock* a, byte* _Val);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void fow(HeapBlock* a);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void ffj(std.ga* a, int* _Val);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void fpd(std.ga* a);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void ffw(std.gd* a, std.fz* _Val);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void fpk(std.gd* a);

	/// <summary>
	/// fgg and fgi pair a std.fz with a double pointer, the same shape as duk and dum, and are just
	/// as easy to swap by mistake.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void fgg(std.fz* a, double* _Val);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void fgi(std.fz* a, double* _Val);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void fpq(std.fz* a);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void fpw(std.fy* a);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void iqr(void* a);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void ghs(std.fz* _First, std.fz* _Last, std.kk* _Al);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* her(ulong _Bytes);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void gii(std.gc* _First, std.gc* _Last, std.js* _Al);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void gij(std.gf* _First, std.gf* _Last, std.ka* _Al);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void gil(ListBlock* _First, ListBlock* _Last, std.jw* _Al);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void gim(ContextBlock* _First, ContextBlock* _Last, std.jy* _Al);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void gin(std.gd* _First, std.gd* _Last, std.ju* _Al);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern bool MinMaxNormalisation(ByteHandle* I, ByteHandle* R, int power, int tvmin, int tvmax);

	/// <summary>
	/// LoadF2CX_2 is the only declaration here that takes a file name together with a CompXHandle;
	/// like exq to exv, it returns a bool.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern bool LoadF2CX_2(string fn, CompXHandle* I);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern bool LoadRGBF2UC_2(string fn, ByteHandle* IR, ByteHandle* IG, ByteHandle* IB, ByteHandle* I);

	/// <summary>
	/// SaveRGBF2UC_2 takes its three channels first and the file name last, the reverse of
	/// LoadRGBF2UC_2, and has no fourth handle.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern bool SaveRGBF2UC_2(ByteHandle* IR, ByteHandle* IG, ByteHandle* IB, string fn);

	/// <summary>
	/// BmpToF2UC and BmpToV2UC share one argument order: the bitmap, then IM, IR, IG and IB. They
	/// differ only in whether the four targets are ByteHandle or Native.CtVector pointers.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern bool BmpToF2UC(Bitmap bmp, ByteHandle* IM, ByteHandle* IR, ByteHandle* IG, ByteHandle* IB);

	/// <summary>
	/// Both F2UCToBmp overloads, the three-channel form and the single-handle form, return a Bitmap
	/// rather than a status bool. Bitmap implements IDisposable and holds GDI+ resources until it
	/// is disposed.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern Bitmap F2UCToBmp(ByteHandle* TR, ByteHandle* TG, ByteHandle* TB);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern Bitmap F2UCToBmp(ByteHandle* TR);

	/// <summary>
	/// RGBColorisationF2UC returns void, so it reports no outcome. It takes the lookup table first,
	/// then the red, green and blue handles.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void RGBColorisationF2UC(ColorLookupTable* CLUT, ByteHandle* IMR, ByteHandle* IMG, ByteHandle* IMB);

	/// <summary>
	/// The four F3UCPourAffichage overloads vary on two axes: one output handle or three, and one
	/// scale or separate scalew and scaleh. The window fields WPB, HPB, scale, scaleh and fAcc have
	/// matching types, but decalX and decalY are double in the window state and int here. Passing
	/// them needs an explicit cast, which truncates toward zero, so 12.7 becomes 12 and -3.4
	/// becomes -3.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern bool F3UCPourAffichage(ByteBlock* VOL, ByteHandle* IM, int WB, int HB, int Plan3D, int Axe3D, int decalX, int decalY, double scale, int fAcc);

	/// <summary>
	/// Dropping scaleh from a call to this eleven-argument form leaves ten arguments that match the
	/// single-scale form, so the call compiles against the other overload. Count the arguments when
	/// changing a call.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern bool F3UCPourAffichage(ByteBlock* VOL, ByteHandle* IM, int WB, int HB, int Plan3D, int Axe3D, int decalX, int decalY, double scalew, double scaleh, int fAcc);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern bool F3UCPourAffichage(ByteBlock* VOL, ByteHandle* IMR, ByteHandle* IMG, ByteHandle* IMB, int WB, int HB, int Plan3D, int Axe3D, int decalX, int decalY, double scale, int fAcc);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern bool F3UCPourAffichage(ByteBlock* VOL, ByteHandle* IMR, ByteHandle* IMG, ByteHandle* IMB, int WB, int HB, int Plan3D, int Axe3D, int decalX, int decalY, double scalew, double scaleh, int fAcc);

	/// <summary>
	/// F2UCPourAffichage takes two triples of ByteHandle pointers, then the frame size, a colour
	/// lookup table and int offsets decalX and decalY. Its scale is a double s, or sw and sh in the
	/// overload below, and its last int is named fact rather than fAcc.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern bool F2UCPourAffichage(ByteHandle* IR, ByteHandle* IG, ByteHandle* IB, ByteHandle* IMR, ByteHandle* IMG, ByteHandle* IMB, int WB, int HB, ColorLookupTable* CLUT, int decalX, int decalY, double s, int fact);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern bool F2UCPourAffichage(ByteHandle* IR, ByteHandle* IG, ByteHandle* IB, ByteHandle* IMR, ByteHandle* IMG, ByteHandle* IMB, int WB, int HB, ColorLookupTable* CLUT, int decalX, int decalY, double sw, double sh, int fact);

	/// <summary>
	/// The two V2UCToBmp overloads differ by the fnOUT string. Without it a Bitmap is returned;
	/// with it only a bool comes back, so the caller gets no image object.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern Bitmap V2UCToBmp(Native.CtVector* TR, Native.CtVector* TG, Native.CtVector* TB);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern bool V2UCToBmp(Native.CtVector* TR, Native.CtVector* TG, Native.CtVector* TB, string fnOUT);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern bool BmpToV2UC(Bitmap bmp, Native.CtVector* IM, Native.CtVector* IR, Native.CtVector* IG, Native.CtVector* IB);

	/// <summary>
	/// BmpToI delivers width and height only through the W and H pointers, so both must point at
	/// int variables the caller owns, such as &amp;w for a local w. The garbage collector does not
	/// track the memory behind the returned int pointer.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int* BmpToI(Bitmap bmp, int* W, int* H);

	/// <summary>
	/// The two CoordinateValue arrays are passed as bare pointers, which carry no length. The four
	/// colour bytes tR, tG, tB and tA follow the int _tt in that fixed order.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void SauvegardeCUR(string fn, Native.CoordinateValue* tabMinute, Native.CoordinateValue* tabIntensity, int _tt, byte tR, byte tG, byte tB, byte tA, bool notnew);

	/// <summary>
	/// The StreamWriter overloads of SauvegardeCUR and SauvegardeForceDotCUR drop the notnew flag,
	/// and the caller supplies the writer object instead of a path.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void SauvegardeCUR(StreamWriter sw, Native.CoordinateValue* tabMinute, Native.CoordinateValue* tabIntensity, int _tt, byte tR, byte tG, byte tB, byte tA);

	/// <summary>
	/// SauvegardeForceDotCUR repeats the parameter lists of SauvegardeCUR exactly, so switching
	/// between them changes only the function name at the call site.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void SauvegardeForceDotCUR(string fn, Native.CoordinateValue* tabMinute, Native.CoordinateValue* tabIntensity, int _tt, byte tR, byte tG, byte tB, byte tA, bool notnew);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void SauvegardeForceDotCUR(StreamWriter sw, Native.CoordinateValue* tabMinute, Native.CoordinateValue* tabIntensity, int _tt, byte tR, byte tG, byte tB, byte tA);

	/// <summary>
	/// The Resize overloads on handle types take int width and height only, with no third size.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Resize(IntHandle* T, int W, int H);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Resize(DoubleHandle* T, int W, int H);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Resize(CompXHandle* T, int W, int H);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Resize(FloatHandle* T, int W, int H);

	/// <summary>
	/// The block overloads take long W, H and Z, and int arguments widen to long implicitly. A
	/// caller computing the element count should do so in long too: 2048 * 2048 * 2048 =
	/// 8589934592, beyond int.MaxValue 2147483647.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Resize(IntBlock* T, long W, long H, long Z);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Resize(FloatBlock* T, long W, long H, long Z);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Resize(DoubleBlock* T, long W, long H, long Z);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Resize(CompXBlock* T, long W, long H, long Z);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Resize(ByteBlock* T, long W, long H, long Z);

	/// <summary>
	/// CreationF3UC takes its target as an ft pointer plus four settings: valmax and TailleMax as
	/// int, perio and option as bool.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern bool CreationF3UC(string filename, ft* R, int valmax, bool perio, int TailleMax, bool option);

	/// <summary>
	/// UpdateXline and UpdateFromXline take the same two arguments in opposite positions. The types
	/// differ, so swapping them in a call does not compile, and PARAMMODULEOBJ is passed as a
	/// managed object, not a pointer.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern bool UpdateXline(PaintState* GBP, PARAMMODULEOBJ POBJ);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern bool UpdateFromXline(PARAMMODULEOBJ POBJ, PaintState* GBP);
}
