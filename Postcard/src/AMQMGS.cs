/*
 * Declares entry points in amqmgs.dll for message boxes, a wait dialog and accessibility queries,
 * all using the Cdecl convention. Text goes across as raw byte pointers, so callers must pin or
 * stackalloc their buffers inside unsafe code. The wait dialog has a fixed call order:
 * mgsDisplayWaitDlg returns an Int32 handle, and mgsUpdateWaitDlg and mgsDestroyWaitDlg then take
 * that handle as hDialog.
 */
using System; using System.Text; using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace amqmdnet
{
	unsafe internal class AMQMGS
	{
		/*
		** Options flags for mgsDisplayWaitDlg()
		*/
		private const int mgsWAIT_OPTION_SHOW_PROGRESS    = 1 ;


		[DllImport("amqmgs.dll", CallingConvention = CallingConvention.Cdecl)]
		internal static extern
			void mgsDisplayMessageBoxWithDetails(
			byte * pszMsgText1,
			byte* pszMsgText2,
			byte* pszDetailsText,
			Int32 fUnicode,
			Int32 fInfoIcon
			);

		[DllImport("amqmgs.dll", CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 mgsDisplayWaitDlg(
			byte* pszMsg1,
			byte*  pszMsg2,
			byte* pszTitle,
			Int32 StepDelay,
			Int32 MaxSteps,
			Int32 Options,
			Int32 fUnicode
			);

		[DllImport("amqmgs.dll", CallingConvention = CallingConvention.Cdecl)]
		internal static extern 
			void mgsUpdateWaitDlg(
			Int32 hDialog,
			byte* pszMsg1,
			byte* pszMsg2,
			Int32 fUnicode
			);

		[DllImport("amqmgs.dll", CallingConvention = CallingConvention.Cdecl)]
		internal static extern 
			void mgsDestroyWaitDlg(Int32 hDialog);

		[DllImport("amqmgs.dll", CallingConvention = CallingConvention.Cdecl)]
		internal static extern
			Boolean mgsGetHighContrastMode();

		[DllImport("amqmgs.dll", CallingConvention = CallingConvention.Cdecl)]
		internal static extern
			Boolean mgsIsHighContrastModeByRegistry();

		[DllImport("amqmgs.dll", CallingConvention = CallingConvention.Cdecl)]
		internal static extern 
			Boolean mgsGetScreenReaderMode();

	}

}
