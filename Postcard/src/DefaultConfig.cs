using System;
using System.Text;
using System.Security;
using System.Security.Permissions;

namespace Postcard
{
	/// <summary>
	/// This class wraps the default configuration functions of AMQMSO and AMQMGS.
	/// </summary>
	public class DefaultConfig
	{
		//
		// Default Config state constants
		//
		public const int STATE_INSTALLED_OK    = 0;
		/// <summary>
		/// After UpdateDefaultConfigurationStatus runs, State holds one of these four values.
		/// Status holds the raw mso code instead.
		/// </summary>
		public const int STATE_INSTALLED_BAD   = 1;
		public const int STATE_NEEDTOMIGRATE   = 2;
		public const int STATE_NOTINSTALLED    = 3;

		//
		// QMApp Status Constants
		//
		public const int msoFAILED_TO_INITIALISE_WINSOCK            = 1;
		/// <summary>
		/// These are reason and state codes from the native mso calls. The numbers skip 6 and 54 to
		/// 59, so they cannot be treated as a contiguous range.
		/// </summary>
		public const int msoFAILED_TO_FIND_WINSOCK_11               = 2;
		public const int msoFAILED_TO_ALLOCATE_MEMORY               = 3;
		public const int msoCONN_NAME_TOO_LONG                      = 4;
		public const int msoFAILED_TO_GET_FULL_NAME                 = 5;
		public const int msoMQCREATEBAG_FAILED                      = 7;
		public const int msoMQCONN_FAILED                           = 8;
		public const int msoMQAIADD_FAILED                          = 9;
		public const int msoCRTDEFAULTQUEUE_FAILED                  = 10;
		public const int msoMQEXECUTE_FAILED                        = 11;
		public const int msoCRTSVRCONN_FAILED                       = 12;
		public const int msoCRTCLUSRCVR_FAILED                      = 13;
		public const int msoALTERQM_FAILED                          = 14;
		public const int msoCRTCLUSTERQ_FAILED                      = 15;
		public const int msoNOREPOSNAME                             = 16;
		public const int msoCRTCLUSSENDER_FAILED                    = 17;
		public const int msoREPOSNAMETOOLONG                        = 18;
		public const int msoINQUIRECLUSTERQMGR_FAILED               = 19;
		public const int msoSTDOBJECTS_NOTCREATED                   = 20;
		public const int msoSTDOBJECTS_NOTSTARTED                   = 21;
		public const int msoMQDAIINIT_FAILED                        = 22;
		public const int msoMQDAICRTMQM_FAILED                      = 23;
		public const int msoMQDAISTRMQM_FAILED                      = 24;
		public const int msoMQDAIADDTCPLSR_FAILED                   = 25;
		public const int msoMQDAIADDCHLINIT_FAILED                  = 26;
		public const int msoMQDAIQMEXISTS                           = 27;
		public const int msoREGQUERY_FAILED                         = 28;
		public const int msoMQDAISETQMHOOK_FAILED                   = 29;
		public const int msoMQDAIRESETQMHOOK_FAILED                 = 30;
		public const int msoREPOSDEFERRED                           = 31;
		public const int msoREPOSNOTCONTACTED                       = 32;
		public const int msoREPOSNOTREPOSITORY                      = 33;
		public const int msoREGSET_FAILED                           = 34;
		public const int msoDELCLUSSENDER_FAILED                    = 35;
		public const int msoCRTQUEUE_FAILED                         = 36;
		public const int msoCRTCHANNEL_FAILED		                = 37;
		public const int msoSTRCHANNEL_FAILED		                = 38;
		public const int msoMQAIINQUIRE_FAILED		                = 39;
		public const int msoCRTREMOTEADMINSVRCONN_FAILED            = 40;
		public const int msoDLTREMOTEADMINSVRCONN_FAILED            = 41;
		public const int msoSTOPREMOTEADMINCHL_FAILED               = 42;
		public const int msoQRYREMOTEADMINSVRCONN_FAILED            = 43;
		public const int msoTCPIPNAMENOTVALID                       = 44;
		public const int msoSTOPCLUSSENDER_FAILED                   = 45;
		public const int msoINVALIDREPOSTYPE                        = 46;
		public const int msoREPOSNAMEISLOCALNAME                    = 47;
		public const int msoCMDSVRNOTAVAILABLE                      = 48;
		public const int msoBADDOMAINNAME                           = 49;
		public const int msoNOAUTHORITY                             = 50;
		public const int msoQMGRSALREADYEXIST                       = 51;
		public const int msoDHCPMACHINE                             = 52;
		public const int msoNODOMAIN                                = 53;
		public const int msoWSASOCKET_FAILED                        = 60;
		public const int msoSETTIMEOUT_FAILED                       = 61;
		public const int msoSENDTO_FAILED                           = 62;
		public const int msoRECVFROM_FAILED                         = 63;
		public const int msoTOOFEWBYTES                             = 64;
		public const int msoNONECHORECEIVED                         = 65;
		public const int msoWRONGPROCESSID                          = 66;
		public const int msoUNABLETOPING                            = 67;
		public const int msoPING_FAILED                             = 68;
		public const int msoGETHOSTNAME_FAILED                      = 69;
		public const int msoNEEDTOMIGRATE                           = 70;
		public const int msoCANCELDELETE                            = 71;
		public const int msoINQUIRECHANNELSTATUS_FAILED             = 72;       
		public const int msoSTARTCHANNEL_FAILED                     = 73;
		public const int msoCHECKAUTHORITY_FAILED                   = 74;

		//
		// General Constants
		//
		public const string msoQMPREFIX                             = "QM_";

		//
		// Queue manager problems, compared with Status
		//
		public enum PROBLEM
		{
			PROBLEM_QMGR_DOWN         = msoSTDOBJECTS_NOTSTARTED,
			PROBLEM_QMGR_NOT_EXIST    = msoMQCONN_FAILED,
			PROBLEM_WMQ_NOT_INSTALLED = msoREGQUERY_FAILED
		}

		//
		// Default configuration status members
		//
		public int Status = msoSTDOBJECTS_NOTCREATED;
		/// <summary>
		/// The constructor always overwrites Status and State. isAuthorised stays false unless the
		/// authority check reports reason 0.
		/// </summary>
		public int State  = STATE_NOTINSTALLED;
		public bool isAuthorised = false;		
		
		/// <summary>
		/// Checks authority and updates the default configuration status.
		/// </summary>
		public DefaultConfig()
		{
			// Both steps run even when the user is not authorised. Main then looks only at
			// isAuthorised.
			CheckAuthority();
			UpdateDefaultConfigurationStatus();
		}

		/// <summary>
		/// Check Authority Message
		/// </summary>
		public bool CheckAuthority()
		{
			int reason             = 0;			
			int instAdminGroup     = 0;
			int nameAdminGroup	   = 0;

			// Only the reason decides authority. The two group outputs are discarded.
			amqmdnet.AMQMSO.msoCheckAuthority (out instAdminGroup, out reason, out nameAdminGroup);

			isAuthorised = (reason==0);
			return isAuthorised;
		}

		/// <summary>
		/// Displays Default Configuration dialog.
		/// </summary>
		public void  DisplayDefaultConfigurationDialog()
		{
			int flags               = 0;
			int installedByMe       = 0; 
			int installStatus       = 0;
			int reposStatus         = 0;

			// The three outputs are discarded, so a caller learns the outcome only by calling
			// UpdateDefaultConfigurationStatus afterwards.
			amqmdnet.AMQMSO.msoCreateStandardObjects (flags, out installedByMe, out installStatus, out reposStatus);
		}

		/// <summary>
		/// Updates the state of default configuration.
		/// </summary>
		public void UpdateDefaultConfigurationStatus()
		{
			int reasonStatus=0;
			int stateStatus=0;
			int installStatus=0;
			amqmdnet.AMQMSO.msoCheckStdObjects (out installStatus, out reasonStatus, out stateStatus);

			// Status keeps the raw state code even when the reason is zero.
			Status = stateStatus;

			// A zero reason counts as installed no matter what state code came back.
			if (reasonStatus==0)
			{
				State = DefaultConfig.STATE_INSTALLED_OK;
				return;
			}

			switch (stateStatus)
			{
				// For these codes the objects exist but are not started or cannot reach the
				// repository, so they are treated as installed but faulty.
				case DefaultConfig.msoSTDOBJECTS_NOTSTARTED:
				case DefaultConfig.msoREPOSDEFERRED:
				case DefaultConfig.msoREPOSNOTCONTACTED:
				case DefaultConfig.msoREPOSNOTREPOSITORY:
					State = DefaultConfig.STATE_INSTALLED_BAD;
					return;
				
				case DefaultConfig.msoNEEDTOMIGRATE:
					State = DefaultConfig.STATE_NEEDTOMIGRATE;
					return;

				// Every other code, including any this class does not list, is treated as not
				// installed.
				default:
					State = DefaultConfig.STATE_NOTINSTALLED;
					return;
			}
		}
        
		/// <summary>
		/// Gets the name of command server's queue manager.
		/// </summary>
		/// <returns>Queue manager name</returns>
		public string GetQueueManagerName()
		{
			const int ALLOC_LEN = 256;
			const int NAME_LEN = 48;
			// The buffer holds 256 bytes, but only the first 48 are decoded. That matches the
			// queue manager name length used in WebSphere MQ.
			byte[] Buffer=new byte[ALLOC_LEN];
			int Reason=0;
			int TotalLengthReqd=0;
			int NameLengthRqd=0;
			ASCIIEncoding ascii=null;
			String Name=null;

			unsafe 
			{
				// Pinning stops the garbage collector from moving the array while the native call
				// writes into it.
				fixed(byte* bptr=&Buffer[0])
				{
					amqmdnet.AMQMSO.msoGetQueueManagerName(bptr,out Reason,out TotalLengthReqd,out NameLengthRqd);
					ascii = new ASCIIEncoding();
					Name = ascii.GetString(Buffer,0,NAME_LEN);
				}
			}
			Name = Name.Trim();
			return Name;
		}

		/// <summary>
		/// Gets valid version of mqname.
		/// </summary>
		/// <param name="Name">name</param>
		/// <returns>validated name</returns>
		public string ValidateMQName(String Name)
		{
			const int NAME_LEN        = 48;
			// The name is cut to 48 bytes and padded with zeros. For example, "QM1" becomes three
			// ASCII bytes followed by 45 zero bytes.
			byte[] Buffer             = StringToBuffer(Name, NAME_LEN);
			ASCIIEncoding ascii       = null;
			string ValidatedName      = Name;
			

			unsafe 
			{
				fixed (byte* bptr1=&Buffer[0]) 
				{
					// The native call rewrites the buffer in place, so the result is read back
					// from the same array. It is told the length held in the buffer, at most 48.
					amqmdnet.AMQMSO.msoValidateMQName(bptr1, Math.Min(Name.Length, NAME_LEN));
					ascii = new ASCIIEncoding();
					ValidatedName = ascii.GetString(Buffer,0,NAME_LEN);
				}
			}
			ValidatedName       = ValidatedName.Trim();
			return ValidatedName;
		}

		/// <summary>
		/// Gets TCP/IP information.
		/// </summary>
		/// <param name="strDomainName">domain name</param>
		/// <param name="strMachineName">machine name</param>
		/// <param name="strMachineConnName">machine's CONNAME</param>
		/// <param name="strMQQMName">queue manager name</param>
		/// <param name="strMQDAIQMName">queue manager name used for Pinging</param>
		/// <returns>Success/failure of call</returns>
		public bool GetTCPIPInfo(
			out string strDomainName, 
			out string strMachineName, 
			out string strMachineConnName, 
			out string strMQQMName, 
			out string strMQDAIQMName
			)
		{
			const int MACHINE_CONN_NAME_MAXLEN = 512;
			const int MQ_OBJ_NAME_MAXLEN       = 64;
			const int MACHINE_NAME_MAXLEN      = 512;
			const int DOMAIN_NAME_MAXLEN       = 64;
			bool bSuccess                      = false;			
			int Reason                         = 0;
			int tmp;				
			byte[] DomainNameBuf        = new byte[DOMAIN_NAME_MAXLEN];
			byte[] MachineNameBuf       = new byte[MACHINE_NAME_MAXLEN];
			byte[] MachineConnNameBuf   = new byte[MACHINE_CONN_NAME_MAXLEN];
			byte[] MQQMNameBuf          = new byte[MQ_OBJ_NAME_MAXLEN];
			byte[] MQDAIQMNameBuf       = new byte[MQ_OBJ_NAME_MAXLEN];
			ASCIIEncoding ascii         = null;
	
			unsafe
			{
					// All five buffers stay pinned for the length of the single native call.
					fixed (
						byte* DomainBufPtr      =&DomainNameBuf[0],
						MachineBufPtr           =&MachineNameBuf[0],
						MachineConnBufPtr       =&MachineConnNameBuf[0],
						MQQMBufPtr              =&MQQMNameBuf[0],
						MQDAIQMBufPtr           =&MQDAIQMNameBuf[0])
					{
						// Both length outputs are written into tmp and thrown away. bSuccess shows
						// whether the call reported a zero Reason.
						amqmdnet.AMQMSO.msoGetTCPIPInfo (
							DomainBufPtr, MachineBufPtr, MachineConnBufPtr, MQQMBufPtr, MQDAIQMBufPtr, 
							out tmp, out tmp, out Reason 
							);

                        // Each block scans to the first NUL and zeroes the rest, so nothing after
                        // the terminator reaches the decoded string. For example, "abc", NUL, "xy"
                        // becomes "abc" followed only by NULs.
                        tmp = 0;
						while  (DomainNameBuf[tmp]!=0) tmp++;
						while   (tmp < DOMAIN_NAME_MAXLEN) DomainNameBuf[tmp++]=0;
						tmp = 0;
						while  (MachineNameBuf[tmp]!=0) tmp++;
						while   (tmp < MACHINE_NAME_MAXLEN) MachineNameBuf[tmp++]=0;
						tmp = 0;
						while  (MachineConnNameBuf[tmp]!=0) tmp++;
						while   (tmp < MACHINE_CONN_NAME_MAXLEN) MachineConnNameBuf[tmp++]=0;
						tmp = 0;
						while  (MQQMNameBuf[tmp]!=0) tmp++;
						while   (tmp < MQ_OBJ_NAME_MAXLEN) MQQMNameBuf[tmp++]=0;
						tmp = 0;
						while  (MQDAIQMNameBuf[tmp]!=0) tmp++;
						while   (tmp < MQ_OBJ_NAME_MAXLEN) MQDAIQMNameBuf[tmp++]=0;

						ascii = new ASCIIEncoding();
						strDomainName        = ascii.GetString(DomainNameBuf);
						strMachineName       = ascii.GetString(MachineNameBuf);
						strMachineConnName   = ascii.GetString(MachineConnNameBuf);
						strMQQMName          = ascii.GetString(MQQMNameBuf);
						strMQDAIQMName       = ascii.GetString(MQDAIQMNameBuf);
						bSuccess = (Reason == 0);
					}
			}
			// Decoding a whole fixed-length buffer leaves trailing NULs and blanks, and these are
			// stripped here.
			char[] charsRtrim = {' ', (char)0};
			strDomainName        = strDomainName.TrimEnd(charsRtrim);
			strMachineName       = strMachineName.TrimEnd(charsRtrim);
			strMachineConnName   = strMachineConnName.TrimEnd(charsRtrim);
			strMQQMName          = strMQQMName.TrimEnd(charsRtrim);
			strMQDAIQMName       = strMQDAIQMName.TrimEnd(charsRtrim);

			return bSuccess;
		}

		/// <summary>
		/// Displays a wait dialog.
		/// </summary>
		/// <param name="strMsg1">Body line 1</param>
		/// <param name="strMsg2">Body line 2</param>
		/// <param name="strTitle">Body title</param>
		/// <returns>handle to wait control</returns>		
		public int DisplayWaitDialog(
			string strMsg1,
			string strMsg2,
			string strTitle)
		{
			int Handle=0;
			// Each string is cut to 256 bytes and padded with zeros before being handed to the
			// native dialog.
			byte[] tmpMsg1Buf	= StringToBuffer(strMsg1, 256);
			byte[] tmpMsg2Buf	= StringToBuffer(strMsg2, 256);
			byte[] tmpTitleBuf	= StringToBuffer(strTitle, 256);
			
			// Make the unsafe call
			unsafe
			{
				// The nested fixed blocks keep all three buffers pinned together for the one call.
				fixed(byte* tmpMsg1ptr = &tmpMsg1Buf[0])
				{
					fixed(byte* tmpMsg2ptr = &tmpMsg2Buf[0])
					{
						fixed(byte* tmpTitleptr = &tmpTitleBuf[0])
						{
							// A zero handle means there is no dialog. Update and Destroy both
							// ignore zero.
							Handle = amqmdnet.AMQMGS.mgsDisplayWaitDlg(tmpMsg1ptr, tmpMsg2ptr, tmpTitleptr, 0, 0, 0, 0);
						}
					}
				}
			}
			return Handle;
		}

		/// <summary>
		/// Updates a wait dialog after it was constructed by DisplayWaitDialog.
		/// </summary>
		/// <param name="handle">handle from construction of wait dialog</param>
		/// <param name="strMsg1">Body line 1</param>
		/// <param name="strMsg2">Body line 2</param>
		public void UpdateWaitDialog(int handle, string strMsg1, string strMsg2)
		{
			// A zero handle from DisplayWaitDialog means no dialog exists, so nothing is sent.
			if (handle != 0)
			{
				byte[] tmpMsg1Buf	= StringToBuffer(strMsg1, 256);
				byte[] tmpMsg2Buf	= StringToBuffer(strMsg2, 256);
			
				// Make the unsafe call
				unsafe
				{
					fixed(byte* tmpMsg1ptr = &tmpMsg1Buf[0])
					{
						fixed(byte* tmpMsg2ptr = &tmpMsg2Buf[0])
						{
							amqmdnet.AMQMGS.mgsUpdateWaitDlg(handle, tmpMsg1ptr, tmpMsg2ptr,0);
						}
					}
				}
			}
		}

		/// <summary>
		/// Closes a wait dialog after it was constructed by DisplayWaitDialog.
		/// </summary>
		/// <param name="handle">handle from construction of wait dialog</param>
		public void DestroyWaitDialog(int handle)
		{
			if (handle != 0)
			{
				amqmdnet.AMQMGS.mgsDestroyWaitDlg(handle);
			}
		}

		/// <summary>
		/// Determines whether high contrast mode is on.
		/// </summary>
		/// <returns>true if high contrast mode is on</returns>
		public bool IsHighContrastMode()
		{
			return amqmdnet.AMQMGS.mgsGetHighContrastMode();			
		}

		/// <summary>
		/// Determines whether high contrast mode is on by querying registry.
		/// </summary>
		/// <returns>true if high contrast mode is on</returns>
		public bool IsHighContrastModeByRegistry()
		{		
			return amqmdnet.AMQMGS.mgsIsHighContrastModeByRegistry();
		}

		/// <summary>
		/// Determines whether screen reader is on.
		/// </summary>
		/// <returns>true if screen reader is on</returns>
		public bool IsScreenReaderMode()
		{
			return amqmdnet.AMQMGS.mgsGetScreenReaderMode();
		}

		/// <summary>
		/// This encoder is created on first use and shared by both helpers. ASCII turns characters
		/// above 127 into '?'.
		/// </summary>
		private static ASCIIEncoding encoder = null;

		internal static byte[]  StringToBuffer(string data, int length)
		{
			if (encoder == null)
			{
				encoder = new ASCIIEncoding();
			}

			byte[] outBuf=new byte[length];
			// At most length characters are copied, and the rest of outBuf stays zero. For
			// example, "Hello" with length 8 gives five bytes, then three zeros. A null string
			// throws.
			encoder.GetBytes(data, 0, (data.Length>length)?length:data.Length, outBuf, 0);
			return outBuf;
		}

		internal static string  BufferToString(byte[] data, int length)
		{
			if (encoder == null)
			{
				encoder = new ASCIIEncoding();
			}

			// Exactly length bytes are decoded, and embedded or trailing NULs are kept.
			return encoder.GetString(data, 0, length);
		}
    }
}
