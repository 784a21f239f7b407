using System;


using System.Runtime.InteropServices;
using System.Windows.Forms;

internal unsafe partial class Module1
{
    // NATIVE METHOD


    internal static void AssignIntValue(Native.CoItem* self, int* _Val)
    {
        // Passes the item and the address of the value to dtj unchanged. The value is passed by
        // address, so _Val must point to live memory for the whole call.
        dtj(self, _Val);
    }

    /// <summary>
    /// Hands the item straight to eak without checking it, so a null or already released pointer
    /// reaches eak as it is.
    /// </summary>
    internal static void ReleaseIntIterator(Native.CoItem* self)
    {
        eak(self);
    }

    /// <summary>
    /// Returns the address it receives, unchanged. Its only effect is to give the caller an
    /// expression of type IntBuffer*.
    /// </summary>
    internal static Native.IntBuffer* ReturnIntBuffer(Native.IntBuffer* self)
    {
        return (self);
    }

    /// <summary>
    /// Reads the item's first pointer-sized slot as the base of a CoordinateValue array and adds
    /// _Pos as an element index, not a byte count. For example, with _Pos 3 the result is base + 3
    /// * sizeof(CoordinateValue). There is no bounds check, so _Pos must stay below the element
    /// count the caller knows.
    /// </summary>
    internal static Native.CoordinateValue* GetRowAt(Native.CrItem* self, ulong _Pos)
    {
        return (*(Native.CoordinateValue**)(self) + _Pos);
    }

    /// <summary>
    /// Stores the CrItem's own address in the wrapper's first pointer-sized slot and returns the
    /// wrapper so the call can be chained. Only that slot is written.
    /// </summary>
    internal static std.Pointers.Pointer* InitRowWrapper(std.Pointers.Pointer* self, Native.CrItem* _This)
    {
        *(void**)(self) = _This;
        return ((std.Pointers.Pointer*)(self));
    }

    /// <summary>
    /// Passes the row item and the address of the new value to dtv.
    /// </summary>
    internal static void AssignRowValue(Native.CrItem* self, Native.CoordinateValue* _Val)
    {
        dtv(self, _Val);
    }

    /// <summary>
    /// Hands the row item to eaq as it is, with no state check first.
    /// </summary>
    internal static void ResetRowIterator(Native.CrItem* self)
    {
        eaq(self);
    }

    /// <summary>
    /// Indexes like GetRowAt, but over doubles. The base comes from the first slot and each step of
    /// _Pos is 8 bytes, so _Pos 2 points 16 bytes past the base. There is no bounds check.
    /// </summary>
    internal static double* GetDoubleAt(Native.CoordinateValue* self, ulong _Pos)
    {
        return (*(double**)(self) + _Pos);
    }

    /// <summary>
    /// Copies the CoordinateValue's first slot, the array base, into dest, so the cursor starts at
    /// element zero. self is not written, and dest is returned for chaining.
    /// </summary>
    internal static Native.DoubleCursor* CopyDoubleCursor(Native.CoordinateValue* self, Native.DoubleCursor* dest)
    {
        *(void**)(dest) = *(void**)(self);
        return ((Native.DoubleCursor*)(dest));
    }

    /// <summary>
    /// Records the CoordinateValue's address in the key's first slot, the same pattern as
    /// InitRowWrapper.
    /// </summary>
    internal static std.Keys.Key* InitDoubleWrapper(std.Keys.Key* self, Native.CoordinateValue* _This)
    {
        *(void**)(self) = _This;
        return ((std.Keys.Key*)(self));
    }

    /// <summary>
    /// Has the same signature as StoreDoubleValue but calls duk instead of dum, so the two methods
    /// cannot replace each other.
    /// </summary>
    internal static void AssignDoubleValue(Native.CoordinateValue* self, double* _Val)
    {
        duk(self, _Val);
    }


    /// <summary>
    /// Calls dum. See AssignDoubleValue for the routine with the same shape.
    /// </summary>
    internal static void StoreDoubleValue(Native.CoordinateValue* self, double* _Val)
    {
        dum(self, _Val);
    }
    /// <summary>
    /// Hands the item to eaw unchanged.
    /// </summary>
    internal static void ResetDoubleIterator(Native.CoordinateValue* self)
    {
        eaw(self);
    }

    /// <summary>
    /// Returns the address it receives, typed as DoubleBuffer*.
    /// </summary>
    internal static Native.DoubleBuffer* ReturnDoubleBuffer(Native.DoubleBuffer* self)
    {
        return (self);
    }

    /// <summary>
    /// Indexes with a stride of sizeof(CompX) from the base stored in the item's first slot.
    /// AllocateCompX below budgets 16 bytes for each CompX, so _Pos 1 lands 16 bytes past the base
    /// under that layout.
    /// </summary>
    internal static CompX* GetComplexAt(Native.CmItem* self, ulong _Pos)
    {
        return (*(CompX**)(self) + _Pos);
    }

    /// <summary>
    /// Stores the CmItem address in the descriptor's first slot and returns the descriptor.
    /// </summary>
    internal static std.Descriptors.Descriptor* InitComplexWrapper(std.Descriptors.Descriptor* self, Native.CmItem* _This)
    {
        *(void**)(self) = _This;
        return ((std.Descriptors.Descriptor*)(self));
    }

    /// <summary>
    /// Hands the item to ebd with no checks.
    /// </summary>
    internal static void ReleaseComplexRange(Native.CmItem* self)
    {
        ebd(self);
    }

    /// <summary>
    /// Returns the address it receives, typed as ComplexBuffer*.
    /// </summary>
    internal static Native.ComplexBuffer* ReturnComplexBuffer(Native.ComplexBuffer* self)
    {
        return (self);
    }


    /// <summary>
    /// Reinterprets the cursor as a BitPosition so ebj can take it, passing the signed offset
    /// through as it is. The same address is then returned as a BitCursor, so the caller gets back
    /// the object it passed, with whatever ebj did to it.
    /// </summary>
    internal static Native.BitCursor* AdvanceBitCursor(Native.BitCursor* self, long _Off)
    {
        ebj((Native.BitPosition*)self, _Off); return ((Native.BitCursor*)self);
    }

    /// <summary>
    /// Dereferences the handle's first pointer-sized slot and returns it as a uint pointer. Nothing
    /// is allocated or checked, so a handle whose slot holds null yields null.
    /// </summary>
    internal static uint* GetUintPointer(Native.UintHandle* self)
    {
        return (*(uint**)(self));
    }

    /// <summary>
    /// Reinterprets the base as an EgItem and calls eht, the same routine ReleaseEgVector uses, so
    /// both release paths end in one routine.
    /// </summary>
    internal static void ReleaseBitVector(Native.BitVectorBase* self)
    {
        eht((Native.EgItem*)self);
    }

    /// <summary>
    /// Calls ebq with a fixed count of 1, so a single value, passed by address in _Val, is
    /// requested at _Where. _Where is passed by value, and result is passed to ebq and then
    /// returned.
    /// </summary>
    internal static Native.BitCursor* InsertBit(Native.EbHandle* self, Native.BitCursor* result, Native.BitPosition _Where, bool* _Val)
    {
        ebq(self, result, _Where, 1, _Val);
        return ((Native.BitCursor*)result);
    }

    /// <summary>
    /// Treats the stored position as sbyte*** before adding _Off, so each step is one pointer size.
    /// For example, _Off 2 moves by two pointer sizes, and a negative _Off moves back.
    /// </summary>
    internal static Native.SbytePtrIterator* AdvanceSbyteCursor(Native.SbytePtrIterator* self, long _Off)
    {
        *(void**)(self) = ((sbyte***)*(void**)(self) + _Off);
        return ((Native.SbytePtrIterator*)(self));
    }

    /// <summary>
    /// Writes _Parg into the cursor's first slot as its new position and returns the cursor.
    /// </summary>
    internal static Native.SbytePtrIterator* InitSbyteCursor(Native.SbytePtrIterator* self, sbyte** _Parg, Native._Container_base0* _Pvector)
    {
        *(void**)(self) = (_Parg);
        return ((Native.SbytePtrIterator*)(self));
    }

    /// <summary>
    /// Returns the cursor's own address, typed as a pointer to its first slot. ViewAsSbyteTable
    /// below does exactly the same.
    /// </summary>
    internal static sbyte*** CastToSbytePointer(Native.SbyteIterator* self)
    {
        return ((sbyte***)(self));
    }
    /// <summary>
    /// Does the same as CastToSbytePointer, so either name can be used.
    /// </summary>
    internal static sbyte*** ViewAsSbyteTable(Native.SbyteIterator* self)
    {
        return ((sbyte***)(self));
    }

    /// <summary>
    /// Returns the same address typed as EqView*. No memory is read.
    /// </summary>
    internal static Native.EqView* ViewAsEqPointer(Native.SbyteIterator* self)
    {
        return ((Native.EqView*)(self));
    }

    /// <summary>
    /// Returns the same address typed as ErView*. No memory is read.
    /// </summary>
    internal static Native.ErView* ViewAsErPointer(Native.SbyteIterator* self)
    {
        return ((Native.ErView*)(self));
    }

    internal static void ClearSbyteVector(Native.SbyteIterator* self)
    {
    }

    internal static void ValidateSbyteRange(Native.SbytePtrVector* self, sbyte** _First, sbyte** _Last)
    {
    }

    internal static void CheckSbyteBounds(Native.SbytePtrVector* self, sbyte** _First, sbyte** _Last)
    {
    }

    /// <summary>
    /// In each Cast/ViewAs pair like this one, both methods return the input address unchanged
    /// under the same target type, so choosing either has the same effect.
    /// </summary>
    internal static Native.CqVector** CastToCqIterator(Native.CqIterator* self)
    {
        return ((Native.CqVector**)(self));
    }
    internal static Native.CqVector** ViewAsCqPointer(Native.CqIterator* self)
    {
        return ((Native.CqVector**)(self));
    }

    /// <summary>
    /// Returns the iterator's address unchanged, typed as EtIterator*. The Sort*Range helpers below
    /// use the same kind of reinterpretation on their owners.
    /// </summary>
    internal static Native.EtIterator* ViewAsEtPointer(Native.CqIterator* self)
    {
        return ((Native.EtIterator*)(self));
    }

    /// <summary>
    /// Returns the iterator's address as a pointer to its first slot, which holds a CrItem pointer.
    /// This is the same pattern as the Cq pair above.
    /// </summary>
    internal static Native.CrItem** CastToCrIterator(Native.CrIterator* self)
    {
        return ((Native.CrItem**)(self));
    }
    internal static Native.CrItem** ViewAsCrPointer(Native.CrIterator* self)
    {
        return ((Native.CrItem**)(self));
    }

    /// <summary>
    /// Returns the same address typed as EvIterator*, the type SortCrRange passes to eqk.
    /// </summary>
    internal static Native.EvIterator* ViewAsEvPointer(Native.CrIterator* self)
    {
        return ((Native.EvIterator*)(self));
    }

    /// <summary>
    /// Returns the same address as a pointer to the slot holding a CuItem pointer, identical to
    /// ViewAsCuPointer.
    /// </summary>
    internal static Native.CuItem** CastToCuIterator(Native.CuIterator* self)
    {
        return ((Native.CuItem**)(self));
    }
    internal static Native.CuItem** ViewAsCuPointer(Native.CuIterator* self)
    {
        return ((Native.CuItem**)(self));
    }

    /// <summary>
    /// Returns the same address typed as ExIterator*, the type SortCuRange passes to eqi.
    /// </summary>
    internal static Native.ExIterator* ViewAsExPointer(Native.CuIterator* self)
    {
        return ((Native.ExIterator*)(self));
    }

    /// <summary>
    /// Returns the same address as a pointer to its CsItem slot, identical to ViewAsCsPointer.
    /// </summary>
    internal static Native.CsItem** CastToCsIterator(Native.CsIterator* self)
    {
        return ((Native.CsItem**)(self));
    }
    internal static Native.CsItem** ViewAsCsPointer(Native.CsIterator* self)
    {
        return ((Native.CsItem**)(self));
    }

    /// <summary>
    /// Returns the same address typed as EzIterator*, the type SortCsRange passes to eqj.
    /// </summary>
    internal static Native.EzIterator* ViewAsEzPointer(Native.CsIterator* self)
    {
        return ((Native.EzIterator*)(self));
    }

    /// <summary>
    /// Returns the same address as a pointer to its CtVector slot, identical to ViewAsCtPointer.
    /// </summary>
    internal static Native.CtVector** CastToCtIterator(Native.CtIterator* self)
    {
        return ((Native.CtVector**)(self));
    }
    internal static Native.CtVector** ViewAsCtPointer(Native.CtIterator* self)
    {
        return ((Native.CtVector**)(self));
    }

    /// <summary>
    /// Returns the same address typed as FbIterator*, the type SortCtRange passes to eqh.
    /// </summary>
    internal static Native.FbIterator* ViewAsFbPointer(Native.CtIterator* self)
    {
        return ((Native.FbIterator*)(self));
    }

    internal static void CheckCtRange(Native.CvVector* self, Native.CtVector* _First, Native.CtVector* _Last)
    {
    }

    /// <summary>
    /// Returns the iterator's address as a pointer to a uint pointer, with no dereference.
    /// </summary>
    internal static uint** CastToUintIterator(Native.UintIterator* self)
    {
        return ((uint**)(self));
    }
    internal static uint** ViewAsUintPointer(Native.UintIterator* self)
    {
        return ((uint**)(self));
    }

    /// <summary>
    /// Returns the same address as a pointer to an EgItem slot, identical to ViewAsEgPointer.
    /// </summary>
    internal static Native.EgItem** CastToEgIterator(Native.EgIterator* self)
    {
        return ((Native.EgItem**)(self));
    }
    internal static Native.EgItem** ViewAsEgPointer(Native.EgIterator* self)
    {
        return ((Native.EgItem**)(self));
    }

    /// <summary>
    /// Returns the same address typed as FeIterator*, the type SortEgRange passes to eqm.
    /// </summary>
    internal static Native.FeIterator* ViewAsFePointer(Native.EgIterator* self)
    {
        return ((Native.FeIterator*)(self));
    }

    /// <summary>
    /// Returns the same address as a pointer to a CpItem slot, identical to ViewAsCpPointer.
    /// </summary>
    internal static Native.CpItem** CastToCpIterator(Native.CpIterator* self)
    {
        return ((Native.CpItem**)(self));
    }
    internal static Native.CpItem** ViewAsCpPointer(Native.CpIterator* self)
    {
        return ((Native.CpItem**)(self));
    }

    /// <summary>
    /// Returns the same address typed as FgIterator*, the type SortCpRange passes to eql.
    /// </summary>
    internal static Native.FgIterator* ViewAsFgPointer(Native.CpIterator* self)
    {
        return ((Native.FgIterator*)(self));
    }

    /// <summary>
    /// Steps the stored position in whole CoItem elements, so _Off 1 adds sizeof(CoItem) bytes.
    /// AdvanceAqIterator uses the same stride.
    /// </summary>
    internal static Native.EfIterator* AdvanceEfIterator(Native.EfIterator* self, long _Off)
    {
        *(void**)(self) = ((Native.CoItem*)*(void**)(self) + _Off);
        return ((Native.EfIterator*)(self));
    }

    /// <summary>
    /// Sets the iterator's first slot to _Parg and returns the iterator for chaining.
    /// </summary>
    internal static Native.EfIterator* InitEfFromIntPointer(Native.EfIterator* self, Native.CoItem* _Parg, Native._Container_base0* _Pvector)
    {
        *(void**)(self) = (_Parg);
        return ((Native.EfIterator*)(self));
    }

    /// <summary>
    /// Returns the same address as a pointer to its CoItem slot, identical to ViewAsCoPointer.
    /// </summary>
    internal static Native.CoItem** CastToCoIterator(Native.CoIterator* self)
    {
        return ((Native.CoItem**)(self));
    }
    internal static Native.CoItem** ViewAsCoPointer(Native.CoIterator* self)
    {
        return ((Native.CoItem**)(self));
    }

    /// <summary>
    /// Returns the same address typed as FiIterator*. ViewAsFiPointerAlt gives the same result.
    /// </summary>
    internal static Native.FiIterator* ViewAsFiPointer(Native.CoIterator* self)
    {
        return ((Native.FiIterator*)(self));
    }

    /// <summary>
    /// Returns the same address typed as FjIterator*, the type SortIntRange passes to epn.
    /// </summary>
    internal static Native.FjIterator* ViewAsFjPointer(Native.CoIterator* self)
    {
        return ((Native.FjIterator*)(self));
    }

    internal static void ClearCoVector(Native.CoIterator* self)
    {
    }

    /// <summary>
    /// Returns the same address as a pointer to a CoordinateValue slot, identical to
    /// ViewAsCnPointer.
    /// </summary>
    internal static Native.CoordinateValue** CastToCnIterator(Native.CnIterator* self)
    {
        return ((Native.CoordinateValue**)(self));
    }
    internal static Native.CoordinateValue** ViewAsCnPointer(Native.CnIterator* self)
    {
        return ((Native.CoordinateValue**)(self));
    }

    /// <summary>
    /// Returns the same address typed as FlIterator*, the type SortRowRange passes to epz.
    /// </summary>
    internal static Native.FlIterator* ViewAsFlPointer(Native.CnIterator* self)
    {
        return ((Native.FlIterator*)(self));
    }

    internal static void ClearCnVector(Native.CnIterator* self)
    {
    }

    /// <summary>
    /// Returns the same address as a pointer to a CmItem slot, identical to ViewAsCmPointer.
    /// </summary>
    internal static Native.CmItem** CastToCmIterator(Native.CmIterator* self)
    {
        return ((Native.CmItem**)(self));
    }
    internal static Native.CmItem** ViewAsCmPointer(Native.CmIterator* self)
    {
        return ((Native.CmItem**)(self));
    }

    /// <summary>
    /// Returns the same address typed as FoIterator*, the type SortCmRange passes to eqp.
    /// </summary>
    internal static Native.FoIterator* ViewAsFoPointer(Native.CmIterator* self)
    {
        return ((Native.FoIterator*)(self));
    }

    /// <summary>
    /// Reads the item's first slot as a uint pointer, the same read as GetUintPointer but on an
    /// EgItem.
    /// </summary>
    internal static uint* GetUintFromEg(Native.EgItem* self)
    {
        return (*(uint**)(self));
    }

    internal static void CheckIntRange(Native.CsItem* self, Native.CoItem* _First, Native.CoItem* _Last)
    {
    }

    /// <summary>
    /// Passes _First and then _Last to epn in that order, with self reinterpreted as FjIterator as
    /// the third argument. Swapping the bounds would hand epn a reversed range.
    /// </summary>
    internal static void SortIntRange(Native.CsItem* self, Native.CoItem* _First, Native.CoItem* _Last)
    {
        epn(_First, _Last, (Native.FjIterator*)self);
    }

    /// <summary>
    /// Returns self unchanged so the call can be chained.
    /// </summary>
    internal static Native.EiIterator* AssignByteAllocator(Native.EiIterator* self, Native.EiIterator* _Al)
    {
        return (self);
    }

    /// <summary>
    /// Returns the iterator's address as a pointer to a byte pointer, identical to
    /// ViewAsBytePointer.
    /// </summary>
    internal static byte** CastToByteIterator(Native.ByteIterator* self)
    {
        return ((byte**)(self));
    }
    internal static byte** ViewAsBytePointer(Native.ByteIterator* self)
    {
        return ((byte**)(self));
    }

    /// <summary>
    /// Returns the same address typed as EiIterator*, identical to ViewAsEiPointer.
    /// </summary>
    internal static Native.EiIterator* CastToEiAllocator(Native.ByteIterator* self)
    {
        return ((Native.EiIterator*)(self));
    }
    internal static Native.EiIterator* ViewAsEiPointer(Native.ByteIterator* self)
    {
        return ((Native.EiIterator*)(self));
    }

    /// <summary>
    /// Steps the stored position as an int pointer, 4 bytes for each unit of _Off. For example,
    /// _Off 3 moves 12 bytes forward.
    /// </summary>
    internal static Native.EhIterator* AdvanceEhIterator(Native.EhIterator* self, long _Off)
    {
        *(void**)(self) = ((int*)*(void**)(self) + _Off);
        return ((Native.EhIterator*)(self));
    }

    /// <summary>
    /// Stores _Parg as the position and returns the iterator.
    /// </summary>
    internal static Native.EhIterator* InitEhFromIntPointer(Native.EhIterator* self, int* _Parg, Native._Container_base0* _Pvector)
    {
        *(void**)(self) = (_Parg);
        return ((Native.EhIterator*)(self));
    }

    /// <summary>
    /// Returns the same address as a pointer to an int pointer, identical to ViewAsIntPointer.
    /// </summary>
    internal static int** CastToIntIterator(Native.IntPointerIterator* self)
    {
        return ((int**)(self));
    }
    internal static int** ViewAsIntPointer(Native.IntPointerIterator* self)
    {
        return ((int**)(self));
    }

    /// <summary>
    /// Returns the same address typed as FsIterator*. ViewAsFsPointerAlt gives the same result.
    /// </summary>
    internal static Native.FsIterator* ViewAsFsPointer(Native.IntPointerIterator* self)
    {
        return ((Native.FsIterator*)(self));
    }

    /// <summary>
    /// Returns the same address typed as IntBuffer*. The Alt version below is identical.
    /// </summary>
    internal static Native.IntBuffer* ViewAsEjPointer(Native.IntPointerIterator* self)
    {
        return ((Native.IntBuffer*)(self));
    }
    internal static Native.IntBuffer* ViewAsEjPointerAlt(Native.IntPointerIterator* self)
    {
        return ((Native.IntBuffer*)(self));
    }

    internal static void ClearIntPointerVector(Native.IntPointerIterator* self)
    {
    }

    internal static void ReleaseIntPointerVector(Native.IntPointerIterator* self, Native.IntBuffer* _Al)
    {
    }

    /// <summary>
    /// Steps the stored position as a double pointer, 8 bytes for each unit. For example, _Off -1
    /// moves back 8 bytes.
    /// </summary>
    internal static Native.DoubleCursor* AdvanceDoubleCursor(Native.DoubleCursor* self, long _Off)
    {
        *(void**)(self) = ((double*)*(void**)(self) + _Off);
        return ((Native.DoubleCursor*)(self));
    }

    /// <summary>
    /// Stores _Parg as the cursor position and returns the cursor.
    /// </summary>
    internal static Native.DoubleCursor* InitAuFromDoublePointer(Native.DoubleCursor* self, double* _Parg, Native._Container_base0* _Pvector)
    {
        *(void**)(self) = (_Parg);
        return ((Native.DoubleCursor*)(self));
    }

    /// <summary>
    /// Returns self unchanged so the call can be chained.
    /// </summary>
    internal static Native.DoubleBuffer* AssignDoubleBufferRef(Native.DoubleBuffer* self, Native.DoubleBuffer* _Al)
    {
        return (self);
    }

    /// <summary>
    /// Returns the same address as a pointer to a double pointer, identical to ViewAsDoublePointer.
    /// </summary>
    internal static double** CastToDoubleIterator(Native.DoublePointerIterator* self)
    {
        return ((double**)(self));
    }
    internal static double** ViewAsDoublePointer(Native.DoublePointerIterator* self)
    {
        return ((double**)(self));
    }

    /// <summary>
    /// Returns the same address typed as FvIterator*.
    /// </summary>
    internal static Native.FvIterator* ViewAsFvPointer(Native.DoublePointerIterator* self)
    {
        return ((Native.FvIterator*)(self));
    }

    /// <summary>
    /// Returns the same address typed as DoubleBuffer*. The Alt version is identical.
    /// </summary>
    internal static Native.DoubleBuffer* ViewAsEkPointer(Native.DoublePointerIterator* self)
    {
        return ((Native.DoubleBuffer*)(self));
    }
    internal static Native.DoubleBuffer* ViewAsEkPointerAlt(Native.DoublePointerIterator* self)
    {
        return ((Native.DoubleBuffer*)(self));
    }

    internal static void ClearDoubleVector(Native.DoublePointerIterator* self)
    {
    }

    internal static void ReleaseDoubleVector(Native.DoublePointerIterator* self, Native.DoubleBuffer* _Al)
    {
    }

    internal static void ReleaseDoubleVectorAlt(Native.DoublePointerIterator* self, Native.DoubleBuffer* _Al)
    {
    }

    /// <summary>
    /// Returns the same address as a pointer to a CompX pointer, identical to ViewAsCompXPointer.
    /// </summary>
    internal static CompX** CastToCompXIterator(Native.CompXIterator* self)
    {
        return ((CompX**)(self));
    }
    internal static CompX** ViewAsCompXPointer(Native.CompXIterator* self)
    {
        return ((CompX**)(self));
    }

    /// <summary>
    /// Returns the same address typed as ComplexBuffer*.
    /// </summary>
    internal static Native.ComplexBuffer* ViewAsElPointer(Native.CompXIterator* self)
    {
        return ((Native.ComplexBuffer*)(self));
    }

    internal static void CheckByteRange(Native.CpItem* self, byte* _First, byte* _Last)
    {
    }

    internal static void CheckIntRangeAlt(Native.CoItem* self, int* _First, int* _Last)
    {
    }

    internal static void SortIntRangeAlt(Native.CoItem* self, int* _First, int* _Last)
    {
    }

    internal static void CheckRowRange(Native.CrItem* self, Native.CoordinateValue* _First, Native.CoordinateValue* _Last)
    {
    }

    internal static void SortRowRange(Native.CrItem* self, Native.CoordinateValue* _First, Native.CoordinateValue* _Last)
    {
        // Passes the bounds through unchanged to epz, with the owner reinterpreted as FlIterator.
        epz(_First, _Last, (Native.FlIterator*)self);
    }

    internal static void CheckDoubleRange(Native.CoordinateValue* self, double* _First, double* _Last)
    {
    }

    internal static void SortDoubleRange(Native.CoordinateValue* self, double* _First, double* _Last)
    {
    }

    /// <summary>
    /// Rounds a bit count up to whole 32-bit words: add 31, then shift right by 5. For example, 0
    /// gives 0, 1 gives 1, 32 gives 1 and 33 gives 2. Counts within 31 of ulong.MaxValue wrap in
    /// the addition and give a small result.
    /// </summary>
    internal static ulong BitsToWords(ulong _Count)
    {
        return ((_Count + 31) >> 5);
    }

    internal static void ClearBitVector(Native.BitVectorBase* self)
    {
    }

    internal static void ResetBitVector(Native.BitVectorBase* self)
    {
    }

    /// <summary>
    /// Returns long.MaxValue as a ulong whatever self is.
    /// </summary>
    internal static ulong GetBitMaxSize(Native.EbHandle* self)
    {
        return (0x7fffffffffffffffL);
    }

    /// <summary>
    /// Returns the address unchanged, typed as EqView*.
    /// </summary>
    internal static Native.EqView* ViewAsEqFromFz(Native.fz* self)
    {
        return ((Native.EqView*)(self));
    }

    /// <summary>
    /// Returns the address unchanged, typed as ErView*.
    /// </summary>
    internal static Native.ErView* ViewAsErFromFz(Native.fz* self)
    {
        return ((Native.ErView*)(self));
    }

    /// <summary>
    /// Steps by one pointer size for each unit of _Off, the same arithmetic as AdvanceSbyteCursor.
    /// </summary>
    internal static Native.AoIterator* AdvanceAoIterator(Native.AoIterator* self, long _Off)
    {
        *(void**)(self) = ((sbyte***)*(void**)(self) + _Off);
        return ((Native.AoIterator*)(self));
    }

    /// <summary>
    /// Stores _Parg in the first slot and returns the iterator.
    /// </summary>
    internal static Native.AoIterator* InitAoFromSbytePointer(Native.AoIterator* self, sbyte** _Parg, Native._Container_base0* _Pvector)
    {
        *(void**)(self) = (_Parg);
        return ((Native.AoIterator*)(self));
    }
    /// <summary>
    /// Returns the same address as ViewAsEqPointer.
    /// </summary>
    internal static Native.EqView* ViewAsEqPointerAlt(Native.SbyteIterator* self)
    {
        return ((Native.EqView*)(self));
    }

    /// <summary>
    /// Returns the address unchanged, typed as EtIterator*.
    /// </summary>
    internal static Native.EtIterator* CastToEtIterator(Native.ga* self)
    {
        return ((Native.EtIterator*)(self));
    }

    /// <summary>
    /// Returns the same address typed as gb*, identical to ViewAsGbPointer.
    /// </summary>
    internal static Native.gb* CastToGbIterator(Native.CqIterator* self)
    {
        return ((Native.gb*)(self));
    }
    internal static Native.gb* ViewAsGbPointer(Native.CqIterator* self)
    {
        return ((Native.gb*)(self));
    }

    internal static void AssignCqVector(Native.CqIterator* self, Native.CqIterator* _Right)
    {
    }

    internal static void ClearCqVector(Native.CqIterator* self)
    {
    }

    /// <summary>
    /// Returns the address unchanged, typed as EvIterator*.
    /// </summary>
    internal static Native.EvIterator* CastToEvIterator(Native.gc* self)
    {
        return ((Native.EvIterator*)(self));
    }

    /// <summary>
    /// Returns the same address typed as gd*, identical to ViewAsGdPointer.
    /// </summary>
    internal static Native.gd* CastToGdIterator(Native.CrIterator* self)
    {
        return ((Native.gd*)(self));
    }
    internal static Native.gd* ViewAsGdPointer(Native.CrIterator* self)
    {
        return ((Native.gd*)(self));
    }

    internal static void AssignCrVector(Native.CrIterator* self, Native.CrIterator* _Right)
    {
    }

    internal static void ClearCrVector(Native.CrIterator* self)
    {
    }

    /// <summary>
    /// Returns the address unchanged, typed as ExIterator*.
    /// </summary>
    internal static Native.ExIterator* CastToExIterator(Native.ge* self)
    {
        return ((Native.ExIterator*)(self));
    }

    /// <summary>
    /// Returns the same address typed as gf*, identical to ViewAsGfPointer.
    /// </summary>
    internal static Native.gf* CastToGfIterator(Native.CuIterator* self)
    {
        return ((Native.gf*)(self));
    }
    internal static Native.gf* ViewAsGfPointer(Native.CuIterator* self)
    {
        return ((Native.gf*)(self));
    }

    internal static void AssignCuVector(Native.CuIterator* self, Native.CuIterator* _Right)
    {
    }

    internal static void ClearCuVector(Native.CuIterator* self)
    {
    }

    /// <summary>
    /// Returns the address unchanged, typed as EzIterator*.
    /// </summary>
    internal static Native.EzIterator* CastToEzIterator(Native.gg* self)
    {
        return ((Native.EzIterator*)(self));
    }

    /// <summary>
    /// Returns the same address typed as gh*, identical to ViewAsGhPointer.
    /// </summary>
    internal static Native.gh* CastToGhIterator(Native.CsIterator* self)
    {
        return ((Native.gh*)(self));
    }
    internal static Native.gh* ViewAsGhPointer(Native.CsIterator* self)
    {
        return ((Native.gh*)(self));
    }

    internal static void AssignCsVector(Native.CsIterator* self, Native.CsIterator* _Right)
    {
    }

    internal static void ClearCsVector(Native.CsIterator* self)
    {
    }

    /// <summary>
    /// Returns the address unchanged, typed as FbIterator*.
    /// </summary>
    internal static Native.FbIterator* CastToFbIterator(Native.gi* self)
    {
        return ((Native.FbIterator*)(self));
    }

    /// <summary>
    /// Returns the same address typed as gj*, identical to ViewAsGjPointer.
    /// </summary>
    internal static Native.gj* CastToGjIterator(Native.CtIterator* self)
    {
        return ((Native.gj*)(self));
    }
    internal static Native.gj* ViewAsGjPointer(Native.CtIterator* self)
    {
        return ((Native.gj*)(self));
    }

    internal static void AssignCtVector(Native.CtIterator* self, Native.CtIterator* _Right)
    {
    }

    internal static void ClearCtVector(Native.CtIterator* self)
    {
    }



    /// <summary>
    /// Each Sort*Range helper in this group passes _First and _Last through in order and
    /// reinterprets self as the iterator type its callee expects, here EtIterator for eqg. No range
    /// check is made first.
    /// </summary>
    internal static void SortCqRange(Native.DbVector* self, Native.CqVector* _First, Native.CqVector* _Last)
    {
        eqg(_First, _Last, (Native.EtIterator*)self);
    }

    /// <summary>
    /// Passes the bounds to eqh, with self viewed as FbIterator.
    /// </summary>
    internal static void SortCtRange(Native.CvVector* self, Native.CtVector* _First, Native.CtVector* _Last)
    {
        eqh(_First, _Last, (Native.FbIterator*)self);
    }

    /// <summary>
    /// Passes the bounds to eqi, with self viewed as ExIterator.
    /// </summary>
    internal static void SortCuRange(Native.CzVector* self, Native.CuItem* _First, Native.CuItem* _Last)
    {
        eqi(_First, _Last, (Native.ExIterator*)self);
    }

    /// <summary>
    /// Passes the bounds to eqj, with self viewed as EzIterator.
    /// </summary>
    internal static void SortCsRange(Native.CwVector* self, Native.CsItem* _First, Native.CsItem* _Last)
    {
        eqj(_First, _Last, (Native.EzIterator*)self);
    }

    /// <summary>
    /// Passes the bounds to eqk, with self viewed as EvIterator.
    /// </summary>
    internal static void SortCrRange(Native.DaVector* self, Native.CrItem* _First, Native.CrItem* _Last)
    {
        eqk(_First, _Last, (Native.EvIterator*)self);
    }

    /// <summary>
    /// Returns the same address typed as gl*, identical to ViewAsGlPointer.
    /// </summary>
    internal static Native.gl* CastToGlIterator(Native.UintIterator* self)
    {
        return ((Native.gl*)(self));
    }
    internal static Native.gl* ViewAsGlPointer(Native.UintIterator* self)
    {
        return ((Native.gl*)(self));
    }

    /// <summary>
    /// Returns the same address typed as GmIterator*. ViewAsGmPointerAlt2 is identical.
    /// </summary>
    internal static Native.GmIterator* ViewAsGmPointer(Native.UintIterator* self)
    {
        return ((Native.GmIterator*)(self));
    }

    /// <summary>
    /// Returns the address unchanged, typed as FeIterator*.
    /// </summary>
    internal static Native.FeIterator* CastToFeIterator(Native.gn* self)
    {
        return ((Native.FeIterator*)(self));
    }

    /// <summary>
    /// Returns the same address typed as go*, identical to ViewAsGoPointer.
    /// </summary>
    internal static Native.go* CastToGoIterator(Native.EgIterator* self)
    {
        return ((Native.go*)(self));
    }
    internal static Native.go* ViewAsGoPointer(Native.EgIterator* self)
    {
        return ((Native.go*)(self));
    }

    internal static void AssignEgVector(Native.EgIterator* self, Native.EgIterator* _Right)
    {
    }

    internal static void ClearEgVector(Native.EgIterator* self)
    {
    }

    /// <summary>
    /// Returns the address unchanged, typed as FgIterator*.
    /// </summary>
    internal static Native.FgIterator* CastToFgIterator(Native.gp* self)
    {
        return ((Native.FgIterator*)(self));
    }

    /// <summary>
    /// Returns the same address typed as gq*, identical to ViewAsGqPointer.
    /// </summary>
    internal static Native.gq* CastToGqIterator(Native.CpIterator* self)
    {
        return ((Native.gq*)(self));
    }
    internal static Native.gq* ViewAsGqPointer(Native.CpIterator* self)
    {
        return ((Native.gq*)(self));
    }

    internal static void AssignCpVector(Native.CpIterator* self, Native.CpIterator* _Right)
    {
    }

    internal static void ClearCpVector(Native.CpIterator* self)
    {
    }


    /// <summary>
    /// Returns the same address typed as FiIterator*, the same result as ViewAsFiPointerAlt2.
    /// </summary>
    internal static Native.FiIterator* CastToFiIterator(Native.gr* self)
    {
        return ((Native.FiIterator*)(self));
    }

    /// <summary>
    /// Returns the same address typed as FjIterator*.
    /// </summary>
    internal static Native.FjIterator* CastToFjIterator(Native.gr* self)
    {
        return ((Native.FjIterator*)(self));
    }

    /// <summary>
    /// Steps in whole CoItem elements, like AdvanceEfIterator.
    /// </summary>
    internal static Native.AqIterator* AdvanceAqIterator(Native.AqIterator* self, long _Off)
    {
        *(void**)(self) = ((Native.CoItem*)*(void**)(self) + _Off);
        return ((Native.AqIterator*)(self));
    }

    /// <summary>
    /// Stores _Parg in the first slot and returns the iterator.
    /// </summary>
    internal static Native.AqIterator* InitAqFromIntPointer(Native.AqIterator* self, Native.CoItem* _Parg, Native._Container_base0* _Pvector)
    {
        *(void**)(self) = (_Parg);
        return ((Native.AqIterator*)(self));
    }
    /// <summary>
    /// Returns the same address as ViewAsFiPointer.
    /// </summary>
    internal static Native.FiIterator* ViewAsFiPointerAlt(Native.CoIterator* self)
    {
        return ((Native.FiIterator*)(self));
    }

    internal static void AssignCoVector(Native.CoIterator* self, Native.CoIterator* _Right)
    {
    }

    /// <summary>
    /// Returns the address unchanged, typed as FlIterator*.
    /// </summary>
    internal static Native.FlIterator* CastToFlIterator(Native.gs* self)
    {
        return ((Native.FlIterator*)(self));
    }

    /// <summary>
    /// Returns the same address typed as gt*, identical to ViewAsGtPointer.
    /// </summary>
    internal static Native.gt* CastToGtIterator(Native.CnIterator* self)
    {
        return ((Native.gt*)(self));
    }
    internal static Native.gt* ViewAsGtPointer(Native.CnIterator* self)
    {
        return ((Native.gt*)(self));
    }

    internal static void AssignCnVector(Native.CnIterator* self, Native.CnIterator* _Right)
    {
    }

    /// <summary>
    /// Returns the address unchanged, typed as FoIterator*.
    /// </summary>
    internal static Native.FoIterator* CastToFoIterator(Native.gu* self)
    {
        return ((Native.FoIterator*)(self));
    }

    /// <summary>
    /// Returns the same address typed as gv*, identical to ViewAsGvPointer.
    /// </summary>
    internal static Native.gv* CastToGvIterator(Native.CmIterator* self)
    {
        return ((Native.gv*)(self));
    }
    internal static Native.gv* ViewAsGvPointer(Native.CmIterator* self)
    {
        return ((Native.gv*)(self));
    }

    internal static void AssignCmVector(Native.CmIterator* self, Native.CmIterator* _Right)
    {
    }

    internal static void ClearCmVector(Native.CmIterator* self)
    {
    }

    /// <summary>
    /// Passes the bounds to eql, with the owner viewed as FgIterator.
    /// </summary>
    internal static void SortCpRange(Native.CtVector* self, Native.CpItem* _First, Native.CpItem* _Last)
    {
        eql(_First, _Last, (Native.FgIterator*)self);
    }

    /// <summary>
    /// Passes the bounds to eqm, with the owner viewed as FeIterator.
    /// </summary>
    internal static void SortEgRange(Native.CuItem* self, Native.EgItem* _First, Native.EgItem* _Last)
    {
        eqm(_First, _Last, (Native.FeIterator*)self);
    }

    /// <summary>
    /// Copies only the first pointer-sized slot of the EgItem into dest, so dest starts at the
    /// item's stored base. The result can then be moved with AdvanceGkIterator.
    /// </summary>
    internal static Native.gk* CopyEgToGk(Native.EgItem* self, Native.gk* dest)
    {
        *(void**)(dest) = *(void**)(self);
        return ((Native.gk*)(dest));
    }

    /// <summary>
    /// Hands the item to eht, the routine ReleaseBitVector also reaches.
    /// </summary>
    internal static void ReleaseEgVector(Native.EgItem* self)
    {
        eht(self);
    }

    /// <summary>
    /// Passes the bounds to eqp, with the owner viewed as FoIterator.
    /// </summary>
    internal static void SortCmRange(Native.CqVector* self, Native.CmItem* _First, Native.CmItem* _Last)
    {
        eqp(_First, _Last, (Native.FoIterator*)self);
    }

    /// <summary>
    /// Returns the same address typed as EiIterator*, identical to ViewAsEiPointerAlt.
    /// </summary>
    internal static Native.EiIterator* CastToEiIterator(Native.gw* self)
    {
        return ((Native.EiIterator*)(self));
    }
    internal static Native.EiIterator* ViewAsEiPointerAlt(Native.gw* self)
    {
        return ((Native.EiIterator*)(self));
    }

    /// <summary>
    /// Returns the same address typed as gx*, identical to ViewAsGxPointer.
    /// </summary>
    internal static Native.gx* CastToGxIterator(Native.ByteIterator* self)
    {
        return ((Native.gx*)(self));
    }
    internal static Native.gx* ViewAsGxPointer(Native.ByteIterator* self)
    {
        return ((Native.gx*)(self));
    }

    internal static void AssignByteVector(Native.ByteIterator* self, Native.ByteIterator* _Right)
    {
    }

    internal static void ClearByteVector(Native.ByteIterator* self)
    {
    }

    /// <summary>
    /// Returns the address unchanged, typed as FsIterator*.
    /// </summary>
    internal static Native.FsIterator* CastToFsIterator(Native.gy* self)
    {
        return ((Native.FsIterator*)(self));
    }

    /// <summary>
    /// Returns the same address typed as IntBuffer*, identical to ViewAsEjPointerAlt2.
    /// </summary>
    internal static Native.IntBuffer* CastToEjIterator(Native.gy* self)
    {
        return ((Native.IntBuffer*)(self));
    }
    internal static Native.IntBuffer* ViewAsEjPointerAlt2(Native.gy* self)
    {
        return ((Native.IntBuffer*)(self));
    }

    /// <summary>
    /// Steps 4 bytes for each unit of _Off, like AdvanceEhIterator.
    /// </summary>
    internal static Native.ArIterator* AdvanceArIterator(Native.ArIterator* self, long _Off)
    {
        *(void**)(self) = ((int*)*(void**)(self) + _Off);
        return ((Native.ArIterator*)(self));
    }

    /// <summary>
    /// Stores _Parg as the position and returns the iterator.
    /// </summary>
    internal static Native.ArIterator* InitArFromIntPointer(Native.ArIterator* self, int* _Parg, Native._Container_base0* _Pvector)
    {
        *(void**)(self) = (_Parg);
        return ((Native.ArIterator*)(self));
    }
    internal static Native.FsIterator* ViewAsFsPointerAlt(Native.IntPointerIterator* self)
    {
        return ((Native.FsIterator*)(self));
    }

    /// <summary>
    /// Returns the address unchanged, typed as FvIterator*.
    /// </summary>
    internal static Native.FvIterator* CastToFvIterator(Native.gz* self)
    {
        return ((Native.FvIterator*)(self));
    }

    /// <summary>
    /// Returns the same address typed as DoubleBuffer*, identical to ViewAsEkPointerAlt2.
    /// </summary>
    internal static Native.DoubleBuffer* CastToEkIterator(Native.gz* self)
    {
        return ((Native.DoubleBuffer*)(self));
    }
    internal static Native.DoubleBuffer* ViewAsEkPointerAlt2(Native.gz* self)
    {
        return ((Native.DoubleBuffer*)(self));
    }

    /// <summary>
    /// Steps 8 bytes for each unit of _Off, like AdvanceDoubleCursor.
    /// </summary>
    internal static Native.ApIterator* AdvanceApIterator(Native.ApIterator* self, long _Off)
    {
        *(void**)(self) = ((double*)*(void**)(self) + _Off);
        return ((Native.ApIterator*)(self));
    }

    /// <summary>
    /// Stores _Parg as the position and returns the iterator.
    /// </summary>
    internal static Native.ApIterator* InitApFromDoublePointer(Native.ApIterator* self, double* _Parg, Native._Container_base0* _Pvector)
    {
        *(void**)(self) = (_Parg);
        return ((Native.ApIterator*)(self));
    }
    internal static Native.FvIterator* ViewAsFvPointerAlt(Native.DoublePointerIterator* self)
    {
        return ((Native.FvIterator*)(self));
    }

    internal static void AssignDoubleVector(Native.DoublePointerIterator* self, Native.DoublePointerIterator* _Right)
    {
    }

    /// <summary>
    /// Returns the address unchanged, typed as ComplexBuffer*.
    /// </summary>
    internal static Native.ComplexBuffer* CastToElIterator(Native.ha* self)
    {
        return ((Native.ComplexBuffer*)(self));
    }

    /// <summary>
    /// Returns the same address typed as hb*, identical to ViewAsHbPointer.
    /// </summary>
    internal static Native.hb* CastToHbIterator(Native.CompXIterator* self)
    {
        return ((Native.hb*)(self));
    }
    internal static Native.hb* ViewAsHbPointer(Native.CompXIterator* self)
    {
        return ((Native.hb*)(self));
    }

    internal static void AssignCompXVector(Native.CompXIterator* self, Native.CompXIterator* _Right)
    {
    }

    internal static void ClearCompXVector(Native.CompXIterator* self)
    {
    }

    internal static void ClearByteRange(Native.CpItem* self, byte* _First, byte* _Last)
    {
    }

    /// <summary>
    /// Returns long.MaxValue whatever self is.
    /// </summary>
    internal static ulong GetByteMaxSize(Native.CpItem* self)
    {
        return (0x7fffffffffffffffL);
    }

    internal static byte* AllocateBytes(Native.EiIterator* self, ulong _Count)
    {
        return ((byte*)(_Count >= 0x1000 ? fbz(_Count) : _Count != 0 ? @new(_Count) : null));
    }

    /// <summary>
    /// This is the largest count whose size in 4-byte ints still fits in a ulong, the same bound
    /// AllocateInts uses.
    /// </summary>
    internal static ulong GetIntMaxSize(Native.CoItem* self)
    {
        return (0x3fffffffffffffffL);
    }

    internal static int* AllocateInts(Native.IntBuffer* self, ulong _Count)
    {
        ulong _Bytes = _Count * 4;

        // Without this clamp a count such as 0x4000000000000000 would wrap to 0 bytes and return
        // null. Forcing ulong.MaxValue sends the request to fbz instead.
        if (_Count > 0x3fffffffffffffffL)
            _Bytes = ((~(ulong)0));

        return ((int*)(_Bytes >= 0x1000 ? fbz(_Bytes) : _Bytes != 0 ? @new(_Bytes) : null));
    }

    /// <summary>
    /// This is the largest count whose size in 8-byte doubles fits in a ulong. It matches the clamp
    /// in AllocateDoubles.
    /// </summary>
    internal static ulong GetDoubleMaxSize(Native.CoordinateValue* self)
    {
        return (0x1fffffffffffffffL);
    }

    internal static double* AllocateDoubles(Native.DoubleBuffer* self, ulong _Count)
    {
        ulong _Bytes = _Count * 8;

        // Counts above the bound would wrap in the multiplication, so _Bytes is set to
        // ulong.MaxValue and the request takes the fbz branch.
        if (_Count > 0x1fffffffffffffffL)
            _Bytes = ((~(ulong)0));

        return ((double*)(_Bytes >= 0x1000 ? fbz(_Bytes) : _Bytes != 0 ? @new(_Bytes) : null));
    }

    internal static void ClearCompXRange(Native.CmItem* self, CompX* _First, CompX* _Last)
    {
    }

    /// <summary>
    /// This is the largest count whose size at 16 bytes each fits in a ulong, matching
    /// AllocateCompX.
    /// </summary>
    internal static ulong GetCompXMaxSize(Native.CmItem* self)
    {
        return (0x0fffffffffffffffL);
    }

    internal static CompX* AllocateCompX(Native.ComplexBuffer* self, ulong _Count)
    {
        ulong _Bytes = _Count * 16;

        // The same overflow clamp as the int and double allocators, here for 16-byte elements.
        if (_Count > 0x0fffffffffffffffL)
            _Bytes = ((~(ulong)0));

        return ((CompX*)(_Bytes >= 0x1000 ? fbz(_Bytes) : _Bytes != 0 ? @new(_Bytes) : null));
    }

    internal static void AssignAtVector(Native.BitPosition* self, Native.BitPosition* _Right)
    {
    }
    /// <summary>
    /// Returns the same address as ViewAsEqFromFz.
    /// </summary>
    internal static Native.EqView* ViewAsEqAlt2(Native.fz* self)
    {
        return ((Native.EqView*)(self));
    }

    internal static void ReleaseAoRange(Native.AoIterator* self, long _Off)
    {
    }

    /// <summary>
    /// Returns the same address typed as gb*, identical to ViewAsGbPointerAlt.
    /// </summary>
    internal static Native.gb* CastToGbIteratorAlt(Native.ga* self)
    {
        return ((Native.gb*)(self));
    }
    internal static Native.gb* ViewAsGbPointerAlt(Native.ga* self)
    {
        return ((Native.gb*)(self));
    }

    /// <summary>
    /// Returns the same address typed as gd*, identical to ViewAsGdPointerAlt.
    /// </summary>
    internal static Native.gd* CastToGdIteratorAlt(Native.gc* self)
    {
        return ((Native.gd*)(self));
    }
    internal static Native.gd* ViewAsGdPointerAlt(Native.gc* self)
    {
        return ((Native.gd*)(self));
    }

    /// <summary>
    /// Returns the same address typed as gf*, identical to ViewAsGfPointerAlt.
    /// </summary>
    internal static Native.gf* CastToGfIteratorAlt(Native.ge* self)
    {
        return ((Native.gf*)(self));
    }
    internal static Native.gf* ViewAsGfPointerAlt(Native.ge* self)
    {
        return ((Native.gf*)(self));
    }

    /// <summary>
    /// Returns the same address typed as gh*, identical to ViewAsGhPointerAlt.
    /// </summary>
    internal static Native.gh* CastToGhIteratorAlt(Native.gg* self)
    {
        return ((Native.gh*)(self));
    }
    internal static Native.gh* ViewAsGhPointerAlt(Native.gg* self)
    {
        return ((Native.gh*)(self));
    }

    /// <summary>
    /// Returns the same address typed as gj*, identical to ViewAsGjPointerAlt.
    /// </summary>
    internal static Native.gj* CastToGjIteratorAlt(Native.gi* self)
    {
        return ((Native.gj*)(self));
    }
    internal static Native.gj* ViewAsGjPointerAlt(Native.gi* self)
    {
        return ((Native.gj*)(self));
    }

    /// <summary>
    /// Returns the same address typed as gl*, identical to ViewAsGlPointerAlt.
    /// </summary>
    internal static Native.gl* CastToGlIteratorAlt(Native.hd* self)
    {
        return ((Native.gl*)(self));
    }
    internal static Native.gl* ViewAsGlPointerAlt(Native.hd* self)
    {
        return ((Native.gl*)(self));
    }

    /// <summary>
    /// Returns the same address typed as GmIterator*, identical to ViewAsGmPointerAlt3.
    /// </summary>
    internal static Native.GmIterator* ViewAsGmPointerAlt(Native.hd* self)
    {
        return ((Native.GmIterator*)(self));
    }

    /// <summary>
    /// Steps the stored position as a uint pointer, 4 bytes for each unit. For example, starting
    /// from a CopyEgToGk result, _Off 2 reaches the third word.
    /// </summary>
    internal static Native.gk* AdvanceGkIterator(Native.gk* self, long _Off)
    {
        *(void**)(self) = ((uint*)*(void**)(self) + _Off);
        return ((Native.gk*)(self));
    }

    /// <summary>
    /// Stores _Parg in the first slot and returns the iterator.
    /// </summary>
    internal static Native.gk* InitGkFromUintPointer(Native.gk* self, uint* _Parg, Native._Container_base0* _Pvector)
    {
        *(void**)(self) = (_Parg);
        return ((Native.gk*)(self));
    }

    /// <summary>
    /// Returns the same address typed as go*, identical to ViewAsGoPointerAlt.
    /// </summary>
    internal static Native.go* CastToGoIteratorAlt(Native.gn* self)
    {
        return ((Native.go*)(self));
    }
    internal static Native.go* ViewAsGoPointerAlt(Native.gn* self)
    {
        return ((Native.go*)(self));
    }

    /// <summary>
    /// Returns the same address typed as gq*, identical to ViewAsGqPointerAlt.
    /// </summary>
    internal static Native.gq* CastToGqIteratorAlt(Native.gp* self)
    {
        return ((Native.gq*)(self));
    }
    internal static Native.gq* ViewAsGqPointerAlt(Native.gp* self)
    {
        return ((Native.gq*)(self));
    }

    /// <summary>
    /// Returns the same address as CastToFiIterator.
    /// </summary>
    internal static Native.FiIterator* ViewAsFiPointerAlt2(Native.gr* self)
    {
        return ((Native.FiIterator*)(self));
    }

    internal static void ReleaseAqRange(Native.AqIterator* self, long _Off)
    {
    }

    /// <summary>
    /// Returns the same address typed as gt*, identical to ViewAsGtPointerAlt.
    /// </summary>
    internal static Native.gt* CastToGtIteratorAlt(Native.gs* self)
    {
        return ((Native.gt*)(self));
    }
    internal static Native.gt* ViewAsGtPointerAlt(Native.gs* self)
    {
        return ((Native.gt*)(self));
    }

    /// <summary>
    /// Returns the same address typed as gv*, identical to ViewAsGvPointerAlt.
    /// </summary>
    internal static Native.gv* CastToGvIteratorAlt(Native.gu* self)
    {
        return ((Native.gv*)(self));
    }
    internal static Native.gv* ViewAsGvPointerAlt(Native.gu* self)
    {
        return ((Native.gv*)(self));
    }

    internal static void CheckUintRange(Native.EgItem* self, uint* _First, uint* _Last)
    {
    }

    internal static void SortUintRange(Native.EgItem* self, uint* _First, uint* _Last)
    {
    }

    /// <summary>
    /// This is the same bound as GetIntMaxSize, since both element types take 4 bytes.
    /// </summary>
    internal static ulong GetUintMaxSize(Native.EgItem* self)
    {
        return (0x3fffffffffffffffL);
    }

    /// <summary>
    /// Returns the same address typed as gx*, identical to ViewAsGxPointerAlt.
    /// </summary>
    internal static Native.gx* CastToGxIteratorAlt(Native.gw* self)
    {
        return ((Native.gx*)(self));
    }
    internal static Native.gx* ViewAsGxPointerAlt(Native.gw* self)
    {
        return ((Native.gx*)(self));
    }

    /// <summary>
    /// Returns ulong.MaxValue, which matches AllocateBytes taking a raw byte count with no
    /// multiplication.
    /// </summary>
    internal static ulong GetAllocatorMaxSize(Native.EiIterator* self)
    {
        return (~(ulong)0);
    }

    /// <summary>
    /// Returns the same address as CastToFsIterator.
    /// </summary>
    internal static Native.FsIterator* ViewAsFsPointerAlt2(Native.gy* self)
    {
        return ((Native.FsIterator*)(self));
    }

    internal static void ReleaseArRange(Native.ArIterator* self, long _Off)
    {
    }

    /// <summary>
    /// Returns the same bound that AllocateInts clamps against.
    /// </summary>
    internal static ulong GetIntAllocatorMaxSize(Native.IntBuffer* self)
    {
        return (0x3fffffffffffffffL);
    }

    /// <summary>
    /// Returns the same address as CastToFvIterator.
    /// </summary>
    internal static Native.FvIterator* ViewAsFvPointerAlt2(Native.gz* self)
    {
        return ((Native.FvIterator*)(self));
    }

    internal static void ReleaseApRange(Native.ApIterator* self, long _Off)
    {
    }

    /// <summary>
    /// Returns the same bound that AllocateDoubles clamps against.
    /// </summary>
    internal static ulong GetDoubleAllocatorMaxSize(Native.DoubleBuffer* self)
    {
        return (0x1fffffffffffffffL);
    }

    /// <summary>
    /// Returns the same address typed as hb*, identical to ViewAsHbPointerAlt.
    /// </summary>
    internal static Native.hb* CastToHbIteratorAlt(Native.ha* self)
    {
        return ((Native.hb*)(self));
    }
    internal static Native.hb* ViewAsHbPointerAlt(Native.ha* self)
    {
        return ((Native.hb*)(self));
    }

    /// <summary>
    /// Returns the same bound that AllocateCompX clamps against.
    /// </summary>
    internal static ulong GetCompXAllocatorMaxSize(Native.ComplexBuffer* self)
    {
        return (0x0fffffffffffffffL);
    }

    /// <summary>
    /// Returns the same address as ViewAsElPointer.
    /// </summary>
    internal static Native.ComplexBuffer* ViewAsElPointerAlt(Native.CompXIterator* self)
    {
        return ((Native.ComplexBuffer*)(self));
    }

    /// <summary>
    /// Steps 4 bytes for each unit of _Off, like AdvanceGkIterator.
    /// </summary>
    internal static Native.BmIterator* AdvanceBmIterator(Native.BmIterator* self, long _Off)
    {
        *(void**)(self) = ((uint*)*(void**)(self) + _Off);
        return ((Native.BmIterator*)(self));
    }

    /// <summary>
    /// Stores _Parg as the position and returns the iterator.
    /// </summary>
    internal static Native.BmIterator* InitBmFromUintPointer(Native.BmIterator* self, uint* _Parg, Native._Container_base0* _Pvector)
    {
        *(void**)(self) = (_Parg);
        return ((Native.BmIterator*)(self));
    }
    /// <summary>
    /// Returns the 4-byte element bound, the same as GetUintMaxSize.
    /// </summary>
    internal static ulong GetGmMaxSize(Native.GmIterator* self)
    {
        return (0x3fffffffffffffffL);
    }

    /// <summary>
    /// Returns the same address as ViewAsGmPointer.
    /// </summary>
    internal static Native.GmIterator* ViewAsGmPointerAlt2(Native.UintIterator* self)
    {
        return ((Native.GmIterator*)(self));
    }

    internal static void ClearUintVector(Native.UintIterator* self)
    {
    }

    /// <summary>
    /// Returns the same address as CastToElIterator.
    /// </summary>
    internal static Native.ComplexBuffer* ViewAsElPointerAlt2(Native.ha* self)
    {
        return ((Native.ComplexBuffer*)(self));
    }

    /// <summary>
    /// Returns the same address as ViewAsGmPointerAlt.
    /// </summary>
    internal static Native.GmIterator* ViewAsGmPointerAlt3(Native.hd* self)
    {
        return ((Native.GmIterator*)(self));
    }

    internal static void ReleaseBmRange(Native.BmIterator* self, long _Off)
    {
    }

    /// <summary>
    /// The two-dimensional Resize* methods pass W and H in order to an overload of Resize chosen by
    /// the handle's static type. Putting H first would resize with the dimensions swapped.
    /// </summary>
    internal static void ResizeBitmap(IntHandle* T, int W, int H)
    {
        Resize(T, W, H);
    }

    internal static void ResizeCanvas(DoubleHandle* T, int W, int H)
    {
        // Resolves to the DoubleHandle overload of Resize.
        Resize(T, W, H);
    }

    internal static void ResizePixelBuffer(CompXHandle* T, int W, int H)
    {
        // Resolves to the CompXHandle overload of Resize.
        Resize(T, W, H);
    }

    internal static void ResizeImage(FloatHandle* T, int W, int H)
    {
        // Resolves to the FloatHandle overload of Resize.
        Resize(T, W, H);
    }

    /// <summary>
    /// The int-sized three-dimensional variants each call their own named routine rather than a
    /// shared overload, with W, H and Z passed in that order.
    /// </summary>
    internal static void ResizeVolume(Dr* T, int W, int H, int Z)
    {
        exm(T, W, H, Z);
    }

    internal static void ResizeVolumeDs(Ds* T, int W, int H, int Z)
    {
        // Calls eiz with the dimensions unchanged.
        eiz(T, W, H, Z);
    }

    internal static void ResizeVolumeDt(Dt* T, int W, int H, int Z)
    {
        // Calls eja with the dimensions unchanged.
        eja(T, W, H, Z);
    }

    internal static void ResizeVolumeDu(Du* T, int W, int H, int Z)
    {
        // Calls exn with the dimensions unchanged.
        exn(T, W, H, Z);
    }

    internal static void ResizeVolumeDq(Dq* T, int W, int H, int Z)
    {
        // Calls eiy with the dimensions unchanged.
        eiy(T, W, H, Z);
    }

    /// <summary>
    /// The long-sized three-dimensional variants go back to Resize overloads chosen by block type,
    /// so each dimension can be larger than int.MaxValue.
    /// </summary>
    internal static void ResizeLongVolume(IntBlock* T, long W, long H, long Z)
    {
        Resize(T, W, H, Z);
    }

    internal static void ResizeLongVolumeDx(FloatBlock* T, long W, long H, long Z)
    {
        // Resolves to the FloatBlock overload of Resize.
        Resize(T, W, H, Z);
    }

    internal static void ResizeLongVolumeDy(DoubleBlock* T, long W, long H, long Z)
    {
        // Resolves to the DoubleBlock overload of Resize.
        Resize(T, W, H, Z);
    }

    internal static void ResizeLongVolumeDz(CompXBlock* T, long W, long H, long Z)
    {
        // Resolves to the CompXBlock overload of Resize.
        Resize(T, W, H, Z);
    }

    internal static void ResizeLongVolumeDv(ByteBlock* T, long W, long H, long Z)
    {
        // Resolves to the ByteBlock overload of Resize.
        Resize(T, W, H, Z);
    }

    /// <summary>
    /// The U1 attribute marshals the result as a single byte for unmanaged callers. Every TryOpen*
    /// method has the same shape: the reader's result becomes the return value, and any exception
    /// becomes false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryOpenDkFile(string fn, ByteHandle* R)
    {
        try
        {
            // exq's result is converted to bool and returned. The file name and target handle are
            // passed on unchanged.
            return ((bool)(exq(fn, R)));
        }
        catch (Exception)
        {
            // Any exception ends up here, so callers see a thrown error and an ordinary false
            // result the same way and cannot tell them apart.
            return (false);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryOpenDlFile(string fn, IntHandle* R)
    {
        try
        {
            // Calls exr with the same file-name and handle pattern as TryOpenDkFile.
            return ((bool)(exr(fn, R)));
        }
        catch (Exception)
        {
            // An exception from exr is turned into false.
            return (false);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryOpenDmFile(string fn, FloatHandle* R)
    {
        try
        {
            // Calls exs, passing the FloatHandle target through.
            return ((bool)(exs(fn, R)));
        }
        catch (Exception)
        {
            // An exception from exs is turned into false.
            return (false);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryOpenDnFile(string fn, DoubleHandle* R)
    {
        try
        {
            // Calls ext, passing the DoubleHandle target through.
            return ((bool)(ext(fn, R)));
        }
        catch (Exception)
        {
            // An exception from ext is turned into false.
            return (false);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryOpenDvFile(string fn, ByteBlock* R)
    {
        try
        {
            // Calls exu, passing the ByteBlock target through.
            return ((bool)(exu(fn, R)));
        }
        catch (Exception)
        {
            // An exception from exu is turned into false.
            return (false);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryOpenDwFile(string fn, IntBlock* R)
    {
        try
        {
            // Calls exv, passing the IntBlock target through.
            return ((bool)(exv(fn, R)));
        }
        catch (Exception)
        {
            // An exception from exv is turned into false.
            return (false);
        }
    }
}
