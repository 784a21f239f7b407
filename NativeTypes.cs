// The native half of the mixed program: its containers, iterators and C runtime types, declared
// so that the managed half compiles. Only ever used through pointers; no layout is known here.

internal struct BufferBlock { }
/// <summary>
/// Empty structs are unmanaged types, so pointers such as ByteBlock* can be declared even though no
/// fields exist. Two different empty structs are still distinct types: a pointer to one converts to
/// a pointer to another only through an explicit cast.
/// </summary>
internal struct ByteBlock { }
internal struct ByteHandle { }
internal struct ByteSpan { }
internal struct CacheBlock { }
internal struct ColorLookupTable { }
internal struct CompX { }
internal struct CompXBlock { }
internal struct CompXHandle { }
internal struct ContextBlock { }
internal struct DoubleBlock { }
internal struct DoubleHandle { }
internal struct DoubleSpan { }
internal struct Dq { }
internal struct Dr { }
internal struct Ds { }
internal struct Dt { }
internal struct Du { }
internal struct FloatBlock { }
internal struct FloatHandle { }
internal struct FormatTypeC { }
internal struct FormatTypeD { }
internal struct HandleBlock { }
internal struct HeapBlock { }
internal struct IntBlock { }
internal struct IntHandle { }
internal struct ListBlock { }
internal struct PaintState { }
internal struct QueueBlock { }
internal struct ScalarAlpha { }
internal struct ScalarBeta { }
internal struct ScalarDelta { }
internal struct ScalarEpsilon { }
internal struct ScalarEta { }
internal struct ScalarGamma { }
internal struct ScalarIota { }
internal struct ScalarKappa { }
internal struct ScalarLambda { }
internal struct ScalarMu { }
internal struct ScalarNu { }
internal struct ScalarOmicron { }
internal struct ScalarTheta { }
internal struct ScalarXi { }
internal struct ScalarZeta { }
internal struct StateBlock { }
internal struct TableBlock { }
/// <summary>
/// This is the only global struct with a member. Its one void* field sits at offset 0, so its size
/// is one pointer: 8 bytes in a 64-bit process and 4 in a 32-bit one. The struct must be unsafe
/// because the field is a pointer.
/// </summary>
internal unsafe struct _Container_base12 { internal void* _Myproxy; }
internal struct _EXCEPTION_POINTERS { }
internal struct _Iterator_base0 { }
/// <summary>
/// This has the same single-pointer shape as _Container_base12 but is a separate type. Code that
/// holds one cannot pass it where the other is expected without a cast, even though both read
/// _Myproxy at the same offset.
/// </summary>
internal unsafe struct _Iterator_base12 { internal void* _Myproxy; }
internal struct __std_exception_data { }
internal struct __std_type_info_data { }
internal struct __type_info_node { }
internal struct _iobuf { }
internal struct _s__ThrowInfo { }
internal struct bu { }
internal struct bv { }
internal struct bw { }
internal struct bx { }
internal struct bz { }
internal struct ca { }
internal struct cb { }
internal struct exception_ptr { }
internal struct fb { }
internal struct fe { }
internal struct fi { }
internal struct fj { }
internal struct fk { }
internal struct fl { }
internal struct fm { }
internal struct ft { }
internal struct fu { }
internal struct fv { }
internal struct fw { }
internal struct fx { }

namespace CrtImplementationDetails
{
    /// <summary>
    /// An enum with no members still has int as its underlying type. Its default value is 0, and
    /// any other value can exist only through an explicit cast such as (Progress)2.
    /// </summary>
    internal enum Progress { }
}

namespace Native
{
    /// <summary>
    /// Several names declared in Native also appear in std, for example CmItem, CqVector, EbHandle,
    /// fz and ga. These are unrelated types, so a signature written against Native.CmItem does not
    /// accept a std.CmItem, and code that sees both namespaces must qualify the name.
    /// </summary>
    internal struct AoIterator { }
    internal struct ApIterator { }
    internal struct AqIterator { }
    internal struct ArIterator { }
    internal struct BitCursor { }
    internal struct BitPosition { }
    internal struct BitVectorBase { }
    internal struct BmIterator { }
    internal struct ByteIterator { }
    internal struct CmItem { }
    internal struct CmIterator { }
    internal struct CnIterator { }
    internal struct CoItem { }
    internal struct CoIterator { }
    internal struct CompXIterator { }
    internal struct ComplexBuffer { }
    internal struct CoordinateValue { }
    internal struct CpItem { }
    internal struct CpIterator { }
    internal struct CqIterator { }
    internal struct CqVector { }
    internal struct CrItem { }
    internal struct CrIterator { }
    internal struct CsItem { }
    internal struct CsIterator { }
    internal struct CtIterator { }
    internal struct CtVector { }
    internal struct CuItem { }
    internal struct CuIterator { }
    internal struct CvVector { }
    internal struct CwVector { }
    internal struct CzVector { }
    internal struct DaVector { }
    internal struct DbVector { }
    internal struct DoubleBuffer { }
    internal struct DoubleCursor { }
    internal struct DoublePointerIterator { }
    internal struct EbHandle { }
    internal struct EfIterator { }
    internal struct EgItem { }
    internal struct EgIterator { }
    internal struct EhIterator { }
    internal struct EiIterator { }
    internal struct EqView { }
    internal struct ErView { }
    internal struct EtIterator { }
    internal struct EvIterator { }
    internal struct ExIterator { }
    internal struct EzIterator { }
    internal struct FbIterator { }
    internal struct FeIterator { }
    internal struct FgIterator { }
    internal struct FiIterator { }
    internal struct FjIterator { }
    internal struct FlIterator { }
    internal struct FoIterator { }
    internal struct FsIterator { }
    internal struct FvIterator { }
    internal struct GmIterator { }
    internal struct IntBuffer { }
    internal struct IntPointerIterator { }
    internal struct SbyteIterator { }
    internal struct SbytePtrIterator { }
    internal struct SbytePtrVector { }
    internal struct UintHandle { }
    internal struct UintIterator { }
    /// <summary>
    /// Unlike the global _Container_base12, this one has no field, so its size is 1 byte rather
    /// than one pointer.
    /// </summary>
    internal struct _Container_base0 { }
    /// <summary>
    /// These types are empty, like the rest. Where the same name also exists in std, the two are
    /// separate types with separate pointer types.
    /// </summary>
    internal struct fz { }
    internal struct ga { }
    internal struct gb { }
    internal struct gc { }
    internal struct gd { }
    internal struct ge { }
    internal struct gf { }
    internal struct gg { }
    internal struct gh { }
    internal struct gi { }
    internal struct gj { }
    internal struct gk { }
    internal struct gl { }
    internal struct gn { }
    internal struct go { }
    internal struct gp { }
    internal struct gq { }
    internal struct gr { }
    internal struct gs { }
    internal struct gt { }
    internal struct gu { }
    internal struct gv { }
    internal struct gw { }
    internal struct gx { }
    internal struct gy { }
    internal struct gz { }
    internal struct ha { }
    internal struct hb { }
    internal struct hd { }
}

namespace std
{
    namespace Anchors
    {
        /// <summary>
        /// Each nested namespace in std holds exactly one struct, so its full name carries both
        /// levels, as in std.Anchors.Anchor.
        /// </summary>
        internal struct Anchor { }
    }
    namespace Buffers
    {
        internal struct Buffer { }
    }
    /// <summary>
    /// Inside namespace std, an unqualified CmItem resolves to std.CmItem before any outer
    /// declaration. Native.CmItem is reached only by its full name or through a using directive.
    /// </summary>
    internal struct CmItem { }
    internal struct CoItem { }
    internal struct CpItem { }
    internal struct CqVector { }
    internal struct CrItem { }
    internal struct CsItem { }
    internal struct CtVector { }
    internal struct CuItem { }
    namespace Cursors
    {
        internal struct Cursor { }
    }
    internal struct CvVector { }
    internal struct CwVector { }
    internal struct CzVector { }
    internal struct DaVector { }
    internal struct DbVector { }
    namespace Descriptors
    {
        internal struct Descriptor { }
    }
    internal struct EbHandle { }
    internal struct EfIterator { }
    internal struct EgItem { }
    internal struct EhIterator { }
    internal struct EiIterator { }
    namespace Handles
    {
        internal struct Handle { }
    }
    namespace Indices
    {
        internal struct Index { }
    }
    namespace Iterators
    {
        internal struct BhIterator { }
    }
    namespace Keys
    {
        internal struct Key { }
    }
    namespace Locks
    {
        internal struct Lock { }
    }
    namespace Markers
    {
        internal struct Marker { }
    }
    namespace Nodes
    {
        internal struct Node { }
    }
    namespace Pointers
    {
        internal struct Pointer { }
    }
    namespace Queues
    {
        internal struct Queue { }
    }
    namespace Regions
    {
        internal struct Region { }
    }
    internal struct SbytePtrIterator { }
    internal struct SbytePtrVector { }
    namespace Values
    {
        internal struct Payload { }
    }
    /// <summary>
    /// Code declared inside std that names fa, fy, or any other type of this block binds to the std
    /// type first. Only names absent here fall through to the global ones.
    /// </summary>
    internal struct fa { }
    internal struct fy { }
    internal struct fz { }
    internal struct ga { }
    internal struct gc { }
    internal struct gd { }
    internal struct gf { }
    internal struct gm { }
    internal struct gw { }
    internal struct gx { }
    internal struct gy { }
    internal struct gz { }
    internal struct ha { }
    internal struct hb { }
    internal struct hc { }
    internal struct hp { }
    internal struct hq { }
    internal struct hr { }
    internal struct hs { }
    internal struct io { }
    internal struct it { }
    /// <summary>
    /// _Bxty is declared inside ix, so its full name is std.ix._Bxty. Declaring a nested type adds
    /// no field, so ix stays a 1-byte empty struct.
    /// </summary>
    internal struct ix { internal struct _Bxty { } }
    internal struct iy { }
    internal struct iz { }
    internal struct ja { }
    internal struct jb { }
    internal struct jc { }
    internal struct jd { }
    internal struct je { }
    internal struct jf { }
    internal struct jg { }
    internal struct jh { }
    internal struct ji { }
    internal struct jj { }
    internal struct jl { }
    internal struct jm { }
    internal struct jp { }
    internal struct jq { }
    internal struct jr { }
    internal struct js { }
    internal struct jt { }
    internal struct ju { }
    internal struct jv { }
    internal struct jw { }
    internal struct jx { }
    internal struct jy { }
    internal struct ka { }
    internal struct kb { }
    internal struct kc { }
    internal struct kd { }
    internal struct ke { }
    internal struct kf { }
    internal struct kg { }
    internal struct kh { }
    internal struct ki { }
    internal struct kj { }
    internal struct kk { }
    internal struct kl { }
    internal struct km { }
    internal struct kn { }
    internal struct ko { }
    internal struct kq { }
    internal struct kr { }
    internal struct kt { }
    internal struct kw { }
    internal struct kx { }
    internal struct ky { }
    internal struct kz { }
    internal struct la { }
    internal struct lb { }
    internal struct lc { }
    internal struct ld { }
    internal struct le { }
    internal struct lf { }
    internal struct lg { }
    internal struct lk { }
    internal struct ll { }
    internal struct lm { }
    internal struct ln { }
    internal struct lo { }
    internal struct lp { }
    internal struct lq { }
    internal struct lr { }
    internal struct ls { }
    internal struct lt { }
    internal struct lu { }
    internal struct lv { }
    internal struct lw { }
    internal struct lx { }
    internal struct ly { }
    internal struct lz { }
}
