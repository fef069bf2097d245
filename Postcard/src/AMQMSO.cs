/*
 * Declares Cdecl entry points in amqmso.dll for checking and creating standard objects, checking
 * authority, and reading queue manager names and TCP/IP details. Most of them report status
 * through three out integers, ErrorInfo, CompCode and Reason, instead of a return value, so the
 * caller reads all three after each call.
 */
using System; using System.Text; using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace amqmdnet
{
	unsafe internal class AMQMSO
	{
		[DllImport("amqmso.dll", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void msoCheckStdObjects
		(
			out int   ErrorInfo,
			out int   CompCode,
			out int   Reason
		);

		[DllImport("amqmso.dll", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void msoCheckAuthority
		(
			out int   ErrorInfo,
			out int   CompCode,
			out int   Reason
		);

		[DllImport("amqmso.dll", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void msoCreateStandardObjects
		(
			Int32  Options,
			out Int32 ErrorInfo,
			out Int32 CompCode,
			out Int32 Reason
		);

		/// <summary>
		/// No buffer length is passed with QMgrName, so the caller's buffer must already be large
		/// enough for whatever the native side writes into it.
		/// </summary>
		[DllImport("amqmso.dll", CallingConvention = CallingConvention.Cdecl)]
		internal static extern 
			void msoGetQueueManagerName
		(
			byte *   QMgrName,
			out int    ErrorInfo,
			out int    CompCode,
			out int    Reason
		);

		[DllImport("amqmso.dll", CallingConvention = CallingConvention.Cdecl)]
		internal static extern 
			void msoValidateMQName
		(
			byte* Name,
			int   Length
		);

		[DllImport("amqmso.dll", CallingConvention = CallingConvention.Cdecl)]
		internal static extern
			void msoGetTCPIPInfo
		(
			byte*  DomainName,
			byte*  MachineName,
			byte*  MachineConnName,
			byte* MQQMName,
			byte* MQDAIQMName,
			out Int32 ErrorInfo,
			out Int32 CompCode,
			out Int32 Reason
		);

	}
}
