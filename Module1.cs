/*
 * Gathers the native C runtime and Kernel32 imports, the static fields native code reads by
 * address, and a set of plain static helpers. The drawing helpers give light text and lines a dark
 * 30,30,30 outline by drawing offset or wider dark copies first and the light copy last. The
 * bitmap routines lock a 32bpp ARGB bitmap, copy its bytes into a managed array, change them, and
 * copy them back before unlocking. The remaining helpers clamp or wrap numbers, forward to native
 * allocation and exception routines, and read XML tags, attributes and culture-dependent numbers,
 * returning null, an empty string or 0 instead of throwing on common failures.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Xml;
using CrtImplementationDetails;
using Native;

internal partial class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps each of these statics at one address for the lifetime of the
	/// domain, so native code can hold a pointer to it.
	/// </summary>
	[FixedAddressValueType]
	internal static int PendingCount;

	[FixedAddressValueType]
	internal static Progress PrimaryProgress;

	[FixedAddressValueType]
	internal static Progress SecondaryProgress;

	[FixedAddressValueType]
	internal static int FlagCounter;

	[FixedAddressValueType]
	internal static bool IsInitialized;

	[FixedAddressValueType]
	internal static Progress TertiaryProgress;

	[FixedAddressValueType]
	internal static Progress QuaternaryProgress;

	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitend_app_domain;

	[FixedAddressValueType]
	internal unsafe static void* storedHandle;

	[FixedAddressValueType]
	internal static int initDepth;

	[FixedAddressValueType]
	internal static ulong __exit_list_size_app_domain;

	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// Kernel32 DecodePointer reverses EncodePointer, returning the pointer that was encoded.
	/// </summary>
	[DllImport("KERNEL32.dll")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	public static extern unsafe void* DecodePointer(void* _Ptr);

	/// <summary>
	/// Kernel32 EncodePointer returns the pointer combined with a per-process secret, so a stored
	/// value is not a raw address until decoded.
	/// </summary>
	[DllImport("KERNEL32.dll")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	public static extern unsafe void* EncodePointer(void* _Ptr);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __std_reverse_trivially_swappable_8(void* first, void* last);

	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void NativeStringCall(sbyte* text);

	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void _CxxThrowException(void* exceptionObject, _s__ThrowInfo* throwInfo);

	/// <summary>
	/// Returns the number of whole elements written, which is less than count when the write fails
	/// partway.
	/// </summary>
	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ulong fwrite(void* buffer, ulong size, ulong count, _iobuf* stream);

	/// <summary>
	/// Returns the number of whole elements read; a value below count means end of file or an
	/// error.
	/// </summary>
	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ulong fread(void* buffer, ulong size, ulong count, _iobuf* stream);

	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* __std_type_info_name(__std_type_info_data* data, __type_info_node* node);

	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int fclose(_iobuf* stream);

	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int isdigit(int character);

	/// <summary>
	/// Returns null when the file cannot be opened in the given mode, so callers must test it
	/// before fread, fwrite or fclose.
	/// </summary>
	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe _iobuf* fopen(sbyte* fileName, sbyte* mode);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void NativeFree(void* memory);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* NativeAllocate(ulong size);

	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __CxxUnregisterExceptionObject(void* storage, int rethrow);

	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int __CxxQueryExceptionSize();

	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxDetectRethrow(void* exceptionPointers);

	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxRegisterExceptionObject(void* exceptionPointers, void* storage);

	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxExceptionFilter(void* exceptionPointers, void* type, int flags, void* copyFunction);

	/// <summary>
	/// The @ prefix lets the keyword new be used as the method name; AllocateBytes forwards to it.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* @new(ulong size);

	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _invalid_parameter_noinfo_noreturn();

	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __ExceptionPtrCopy(void* destination, void* source);

	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __ExceptionPtrDestroy(void* exceptionPtr);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void NativeFree(void* memory, ulong size);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* memory, ulong size);

	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __std_exception_destroy(__std_exception_data* data);

	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __std_exception_copy(__std_exception_data* source, __std_exception_data* destination);

	/// <summary>
	/// Unlike memcpy, memmove copies correctly when the source and destination ranges overlap, and
	/// it returns destination.
	/// </summary>
	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* memmove(void* destination, void* source, ulong count);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* _getFiberPtrId();

	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _cexit();

	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Sleep(uint milliseconds);

	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void abort();

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __security_init_cookie();

	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* exceptionPointers);

	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void terminate();

	/// <summary>
	/// Draws four dark copies shifted one pixel left, right, up and down, then the light text on
	/// top, giving a one-pixel outline; drawing the light copy last keeps it above the outline.
	/// Always returns true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool DrawTextWithShadow(Graphics g, string str, Font Ft, int cx, int cy)
	{
		using SolidBrush brush = new SolidBrush(Color.FromArgb(255, 30, 30, 30));
		g.DrawString(str, Ft, brush, cx - 1, cy);
		g.DrawString(str, Ft, brush, cx + 1, cy);
		g.DrawString(str, Ft, brush, cx, cy - 1);
		g.DrawString(str, Ft, brush, cx, cy + 1);
		using SolidBrush brush2 = new SolidBrush(Color.FromArgb(255, 235, 235, 235));
		g.DrawString(str, Ft, brush2, cx, cy);
		return true;
	}

	/// <summary>
	/// Like DrawTextWithShadow, but the text wraps inside a W by H rectangle and both outline and
	/// fill use alpha, which Color.FromArgb rejects with ArgumentException outside 0 to 255.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool DrawTextRectWithShadow(Graphics g, string str, Font Ft, int alpha, int cx, int cy, int W, int H)
	{
		using SolidBrush brush = new SolidBrush(Color.FromArgb(alpha, 30, 30, 30));
		g.DrawString(str, Ft, brush, new RectangleF(cx - 1, cy, W, H));
		g.DrawString(str, Ft, brush, new RectangleF(cx + 1, cy, W, H));
		g.DrawString(str, Ft, brush, new RectangleF(cx, cy - 1, W, H));
		g.DrawString(str, Ft, brush, new RectangleF(cx, cy + 1, W, H));
		using SolidBrush brush2 = new SolidBrush(Color.FromArgb(alpha, 235, 235, 235));
		g.DrawString(str, Ft, brush2, new RectangleF(cx, cy, W, H));
		return true;
	}

	/// <summary>
	/// Same four-offset outline as DrawTextWithShadow, with the given alpha applied to both the
	/// outline and the light fill.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool DrawTextWithShadowAlpha(Graphics g, string str, Font Ft, int alpha, int cx, int cy)
	{
		using SolidBrush brush = new SolidBrush(Color.FromArgb(alpha, 30, 30, 30));
		g.DrawString(str, Ft, brush, cx - 1, cy);
		g.DrawString(str, Ft, brush, cx + 1, cy);
		g.DrawString(str, Ft, brush, cx, cy - 1);
		g.DrawString(str, Ft, brush, cx, cy + 1);
		using SolidBrush brush2 = new SolidBrush(Color.FromArgb(alpha, 235, 235, 235));
		g.DrawString(str, Ft, brush2, cx, cy);
		return true;
	}

	/// <summary>
	/// The dark pen is two pixels wider and drawn first, so one dark pixel shows on each side of
	/// the light line; for t = 3 the dark stroke is 5 wide.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool DrawLineWithShadow(Graphics g, float x1, float y1, float x2, float y2, int t)
	{
		using Pen penBar = new Pen(Color.FromArgb(200, 235, 235, 235), t);
		using Pen penBar2 = new Pen(Color.FromArgb(150, 30, 30, 30), t + 2);
		g.DrawLine(penBar2, x1, y1, x2, y2);
		g.DrawLine(penBar, x1, y1, x2, y2);
		return true;
	}

	/// <summary>
	/// Only a light dashed line is drawn, with no dark outline under it.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool DrawDashedLine(Graphics g, float x1, float y1, float x2, float y2, int t)
	{
		using Pen penBar = new Pen(Color.FromArgb(200, 235, 235, 235), t);
		penBar.DashStyle = DashStyle.Dash;
		g.DrawLine(penBar, x1, y1, x2, y2);
		return true;
	}

	/// <summary>
	/// Blends bmp1 into bmp2 by Opacity and writes the result into bmpr. All three must be
	/// Format32bppArgb and the same size, or 0 is returned with nothing written. Any exception also
	/// gives 0, with the bitmaps unlocked, and 1 means the blend was written.
	/// </summary>
	internal static int AlphaBlendingBMP32ARGB(ref Bitmap bmpr, Bitmap bmp1, Bitmap bmp2, int Opacity)
	{
		// Declared outside the try so the catch can unlock whichever bitmaps were already locked.
		BitmapData bitmapData = null, bitmapData2 = null;
		try
		{
			if (bmpr.PixelFormat != PixelFormat.Format32bppArgb || bmp1.PixelFormat != PixelFormat.Format32bppArgb || bmp2.PixelFormat != PixelFormat.Format32bppArgb)
			{
				return 0;
			}
			// Each product is at most 255 × 255 = 65025 and the quotient at most 255, so the
			// checked arithmetic and byte casts stay in range once Opacity is clamped.
			checked
			{
				if (Opacity < 0)
				{
					Opacity = 0;
				}
				else if (Opacity > 255)
				{
					Opacity = 255;
				}
				int width = bmpr.Width;
				int height = bmpr.Height;
				if (bmp1.Width != width || bmp1.Height != height || bmp2.Width != width || bmp2.Height != height)
				{
					return 0;
				}
				Rectangle rectangle = new Rectangle(0, 0, width, height);
				bitmapData = bmpr.LockBits(rectangle, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
				IntPtr scan = bitmapData.Scan0;
				// For 32bpp every row is a whole number of 4-byte pixels, so Stride × Height
				// covers the same pixel count in all three arrays.
				int length = bitmapData.Stride * bitmapData.Height;
				byte[] bytes = new byte[length];
				Marshal.Copy(scan, bytes, 0, length);
				bitmapData2 = bmp1.LockBits(rectangle, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
				IntPtr scan2 = bitmapData2.Scan0;
				byte[] bytes1 = new byte[length];
				Marshal.Copy(scan2, bytes1, 0, length);
				BitmapData bitmapData3 = bmp2.LockBits(rectangle, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
				IntPtr scan3 = bitmapData3.Scan0;
				byte[] bytes2 = new byte[length];
				Marshal.Copy(scan3, bytes2, 0, length);
				int i = 0;
				// Memory order in Format32bppArgb is blue, green, red, alpha, so three colour
				// bytes are blended and i += 2 jumps over the alpha byte, which keeps the value
				// copied out of bmpr.
				while (i < bytes.Length)
				{
					byte b = (byte)(255 - Opacity);
					// Opacity weights bmp2 and 255 − Opacity weights bmp1; with Opacity 64, bmp1
					// byte 200 and bmp2 byte 0 give (200 × 191 + 0) / 255 = 149. Opacity 0
					// reproduces bmp1 and 255 reproduces bmp2.
					bytes[i] = (byte)((bytes1[i] * b + bytes2[i] * Opacity) / 255);
					i++;
					bytes[i] = (byte)((bytes1[i] * b + bytes2[i] * Opacity) / 255);
					i++;
					bytes[i] = (byte)((bytes1[i] * b + bytes2[i] * Opacity) / 255);
					i += 2;
				}
				// The blended bytes must be copied back before UnlockBits, or bmpr keeps its old
				// pixels.
				Marshal.Copy(bytes, 0, scan, length);
				bmp1.UnlockBits(bitmapData2);
				bmp2.UnlockBits(bitmapData3);
				bmpr.UnlockBits(bitmapData);
				return 1;
			}
		}
		catch (Exception)
		{
			if (bitmapData2 != null) bmp1.UnlockBits(bitmapData2);
			if (bitmapData != null) bmpr.UnlockBits(bitmapData);
		}
		return 0;
	}

	/// <summary>
	/// Sets every pixel's alpha. A pixel whose blue, green and red are all 0 (pure black) becomes
	/// fully transparent, and every other pixel gets the clamped Opacity. Colours are left as they are.
	/// </summary>
	internal static int AlphaChangeAndBlackZeroBMP32ARGB(ref Bitmap bmpr, int Opacity)
	{
		try
		{
			if (bmpr.PixelFormat != PixelFormat.Format32bppArgb)
			{
				return 0;
			}
			checked
			{
				if (Opacity < 0)
				{
					Opacity = 0;
				}
				else if (Opacity > 255)
				{
					Opacity = 255;
				}
				int width = bmpr.Width;
				int height = bmpr.Height;
				Rectangle rectangle = new Rectangle(0, 0, width, height);
				BitmapData bitmapData = bmpr.LockBits(rectangle, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
				IntPtr scan = bitmapData.Scan0;
				int length = bitmapData.Stride * bitmapData.Height;
				byte[] bytes = new byte[length];
				Marshal.Copy(scan, bytes, 0, length);
				// Starts at 3, the alpha byte of the first pixel, so i − 3, i − 2 and i − 1 are
				// its blue, green and red.
				int i = 3;
				while (i < bytes.Length)
				{
					// Only an exact 0,0,0 pixel is made transparent; a pixel such as 1,0,0 gets
					// Opacity instead.
					if (bytes[i - 3] == 0 && bytes[i - 2] == 0 && bytes[i - 1] == 0)
					{
						bytes[i] = 0;
					}
					else
					{
						bytes[i] = (byte)Opacity;
					}
					i += 4;
				}
				// Writes the changed alpha bytes back into the locked bitmap before it is
				// unlocked.
				Marshal.Copy(bytes, 0, scan, length);
				bmpr.UnlockBits(bitmapData);
				return 1;
			}
		}
		catch (Exception)
		{
		}
		// Reached on a wrong pixel format is not this path; it is reached when an exception was
		// caught, and the caller gets 0.
		return 0;
	}

	/// <summary>
	/// Turns XX and YY into pixel positions in the visible clip area. Without centering, a negative
	/// value counts back from the far edge: width 800 and XX = −50 give 750. With centering the
	/// value is an offset from the middle, and a negative one is not wrapped first: XX = −50 gives
	/// 350. Results are truncated toward zero by the int casts.
	/// </summary>
	internal unsafe static void ComputeCenteredOffsets(Graphics g, [MarshalAs(UnmanagedType.U1)] bool centerscreenX, [MarshalAs(UnmanagedType.U1)] bool centerscreenY, int* XX, int* YY)
	{
		if (*XX < 0 && !centerscreenX)
		{
			*XX = (int)(*XX + g.VisibleClipBounds.Size.Width);
		}
		if (*YY < 0 && !centerscreenY)
		{
			*YY = (int)(*YY + g.VisibleClipBounds.Size.Height);
		}
		if (centerscreenX)
		{
			*XX = (int)(*XX + g.VisibleClipBounds.Size.Width * 0.5);
		}
		if (centerscreenY)
		{
			*YY = (int)(*YY + g.VisibleClipBounds.Size.Height * 0.5);
		}
	}

	/// <summary>
	/// Without perio, Val is clamped into ValMin to ValMax. With perio it is shifted by whole spans
	/// until it falls inside: range 0 to 360, −30 becomes 330 and 725 becomes 365 and then 5. The
	/// loops need ValMax greater than ValMin to end, and they take one pass per span of distance.
	/// </summary>
	internal static double ClampOrWrapValue(double Val, double ValMin, double ValMax, [MarshalAs(UnmanagedType.U1)] bool perio)
	{
		if (!perio)
		{
			if (Val < ValMin)
			{
				Val = ValMin;
			}
			if (Val > ValMax)
			{
				Val = ValMax;
			}
		}
		else
		{
			double span = ValMax - ValMin;
			if (Val < ValMin)
			{
				do
				{
					Val = span + Val;
				}
				while (Val < ValMin);
			}
			if (Val > ValMax)
			{
				do
				{
					Val = Val - span;
				}
				while (Val > ValMax);
			}
		}
		return Val;
	}

	/// <summary>
	/// Allocates nothing and ignores _Size; it hands back _Where so the caller constructs into
	/// memory it already owns.
	/// </summary>
	internal unsafe static void* PlacementNew(ulong _Size, void* _Where)
	{
		return _Where;
	}

	internal static double SquareRootLong(double _X)
	{
		return Math.Sqrt(_X);
	}

	internal static double AbsoluteValue(double _Xx)
	{
		return Math.Abs(_Xx);
	}

	/// <summary>
	/// Exponent 2 is done as a single multiplication; every other exponent goes through Math.Pow.
	/// </summary>
	internal static double PowerValue(double _Xx, int _Yx)
	{
		return (_Yx == 2) ? (_Xx * _Xx) : Math.Pow(_Xx, (double)_Yx);
	}

	internal static double SquareRoot(double _Xx)
	{
		return Math.Sqrt(_Xx);
	}

	internal static int IntMinValue()
	{
		return int.MinValue;
	}

	internal static int IntMaxValue()
	{
		return int.MaxValue;
	}

	internal static long LongMaxValue()
	{
		return long.MaxValue;
	}

	/// <summary>
	/// This is the smallest positive normalized double, which is larger than double.Epsilon, the
	/// smallest subnormal.
	/// </summary>
	internal static double DoubleMinPositiveValue()
	{
		return 2.2250738585072014E-308;
	}

	internal static double DoubleMaxValue()
	{
		return double.MaxValue;
	}

	internal unsafe static void DestroyExceptionPointer(exception_ptr* exceptionPtr)
	{
		__ExceptionPtrDestroy(exceptionPtr);
	}

	/// <summary>
	/// Returns target so the copy can be used as the value of an assignment.
	/// </summary>
	[SpecialName]
	internal unsafe static exception_ptr* CopyExceptionPointer(exception_ptr* target, exception_ptr* _Rhs)
	{
		__ExceptionPtrCopy(target, _Rhs);
		return target;
	}

	/// <summary>
	/// These four container and iterator hooks have no effect, and GetIteratorContainer always
	/// returns null.
	/// </summary>
	internal unsafe static void ResetContainerBase(_Container_base0* container)
	{
	}

	internal unsafe static void SwapContainerBase(_Container_base0* container, _Container_base0* other)
	{
	}

	internal unsafe static void AdvanceIteratorBase(_Iterator_base0* iterator, void* container)
	{
	}

	internal unsafe static _Container_base0* GetIteratorContainer(_Iterator_base0* iterator)
	{
		return null;
	}

	/// <summary>
	/// Clears the container's _Myproxy instead of copying anything from other, which is never read,
	/// and returns container.
	/// </summary>
	[SpecialName]
	internal unsafe static _Container_base12* AssignContainerBase12(_Container_base12* container, _Container_base12* other)
	{
		_Container_base12* result = container;
		(*container)._Myproxy = null;
		return result;
	}

	/// <summary>
	/// A null parent leaves the iterator's _Myproxy as it was.
	/// </summary>
	internal unsafe static void InitIteratorFromContainer(_Iterator_base12* iterator, _Container_base12* _Parent)
	{
		if (_Parent != null)
		{
			(*iterator)._Myproxy = (*_Parent)._Myproxy;
		}
	}

	internal static ulong IdentitySize(ulong _Count)
	{
		return _Count;
	}

	internal unsafe static void* AllocateBytes(ulong _Bytes)
	{
		return @new(_Bytes);
	}

	internal static ulong IdentityLength(ulong _Len)
	{
		return _Len;
	}

	/// <summary>
	/// Returns null only when an XmlException is caught; otherwise the list may be empty. A null
	/// doc throws NullReferenceException, which is not caught here.
	/// </summary>
	internal static XmlNodeList GetTag(XmlDocument doc, string TagName)
	{
		XmlNodeList nodes = null;
		try
		{
			nodes = doc.GetElementsByTagName(TagName);
		}
		catch (XmlException)
		{
		}
		return nodes;
	}

	/// <summary>
	/// Returns "" when the attribute is absent, and also when elem or its Attributes collection is
	/// null, since the NullReferenceException is caught.
	/// </summary>
	internal static string GetAttribute(XmlNode elem, string AttributeName)
	{
		string result = "";
		try
		{
			if (elem.Attributes[AttributeName] != null)
			{
				result = elem.Attributes[AttributeName].Value.ToString();
			}
		}
		catch (NullReferenceException)
		{
		}
		return result;
	}

	/// <summary>
	/// Tries the current culture, then fr-FR with NumberStyles.Any, then en-EN. TryParse sets
	/// result to 0 on failure, so text none of them reads, such as "12abc", gives 0.
	/// </summary>
	internal static int GetIntFromStr(string str)
	{
		int result = 0;
		bool parsed = int.TryParse(str, out result);
		if (!parsed)
		{
			parsed = int.TryParse(str, NumberStyles.Any, CultureInfo.CreateSpecificCulture("fr-FR"), out result);
			if (!parsed)
			{
				int.TryParse(str, NumberStyles.Any, CultureInfo.CreateSpecificCulture("en-EN"), out result);
			}
		}
		return result;
	}

	internal static double GetDoubleFromStr(string str)
	{
		double result = 0.0;
		// The current culture is tried without thousands separators, so "1,5" is not read as 15.
		bool parsed = double.TryParse(str, NumberStyles.Float, CultureInfo.CurrentCulture, out result);
		if (!parsed)
		{
			// Reached when the current culture failed: with a culture whose decimal separator is a
			// point, "1,5" fails above and fr-FR, which uses a comma, reads it as 1.5.
			parsed = double.TryParse(str, NumberStyles.Any, CultureInfo.CreateSpecificCulture("fr-FR"), out result);
			if (!parsed)
			{
				// Last attempt; if it also fails, result is 0.
				double.TryParse(str, NumberStyles.Any, CultureInfo.CreateSpecificCulture("en-EN"), out result);
			}
		}
		return result;
	}

	internal static string GetStrFromTagAttribute(XmlDocument doc, string TagName, string AttributeName)
	{
		// Uses only the first matching element. When no tag matches, the indexer yields null and
		// GetAttribute returns ""; if GetTag returned null, indexing it throws.
		return GetAttribute(GetTag(doc, TagName)[0], AttributeName);
	}
}
