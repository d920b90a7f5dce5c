/*
 * Wraps a USB protection key that is reached through native functions in an external DLL. The
 * static extern declarations cover finding, opening and closing keys, reading IDs, verifying PINs,
 * reading and writing memory, RSA and triple-DES calls, and LED control. Each of these returns an
 * int status code. An instance pairs the native handle with the key's version, hardware ID and
 * product ID strings. GetOne is the documented way to obtain one. Instance members then act on
 * that key through PIN checks, a Read with a public flag, and string properties.
 */
using System;
using Common;
using static Common.AD;
using log4net;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Text;

namespace Common
{
    public class DogRockey1
    {
        #region Sys32.dll[AD]
        /// <summary>
        /// Every import uses the default DllImport settings: the Windows standard calling
        /// convention, ANSI marshalling for String parameters and no SetLastError. Failures
        /// therefore show only in the int return code. The DLL is found by name through the normal
        /// Windows DLL search order.
        /// </summary>
        [DllImport("System.Data.One.dll")]
        public static extern int R1_Find(Byte[] pid, ref long dwCount);

        [DllImport("System.Data.One.dll")]
        public static extern int R1_Open(ref IntPtr handle, Byte[] pid, int nIndex);

        [DllImport("System.Data.One.dll")]
        public static extern int R1_Close(IntPtr handle);

        /// <summary>
        /// The major and minor version bytes come back through the two ref parameters.
        /// </summary>
        [DllImport("System.Data.One.dll")]
        public static extern int R1_GetVersion(System.IntPtr handle, ref Byte bVersionMajor, ref Byte bVersionMinor);

        /// <summary>
        /// hid and pid here are output buffers. Byte arrays are pinned and passed as a pointer to
        /// their first element, so native writes are visible to the caller. The caller must
        /// allocate each array large enough before the call.
        /// </summary>
        [DllImport("System.Data.One.dll")]
        public static extern int R1_GetHID(System.IntPtr handle, Byte[] hid);

        [DllImport("System.Data.One.dll")]
        public static extern int R1_GetPID(System.IntPtr handle, Byte[] pid);

        /// <summary>
        /// tryCount is a single byte that the native check writes back through ref.
        /// </summary>
        [DllImport("System.Data.One.dll")]
        public static extern int R1_VerifyUserPin(System.IntPtr handle, Byte[] pin, ref Byte tryCount);

        [DllImport("System.Data.One.dll")]
        public static extern int R1_VerifySoPin(System.IntPtr handle, Byte[] pin, ref Byte tryCount);

        /// <summary>
        /// len is a Byte, so the seed length sent to the native side is limited to 0–255.
        /// </summary>
        [DllImport("System.Data.One.dll")]
        public static extern int R1_ProducePID(System.IntPtr handle, Byte[] seed, Byte len, Byte[] newpid);

        [DllImport("System.Data.One.dll")]
        public static extern int R1_ProduceSoPin(System.IntPtr handle, Byte[] seed, Byte len, Byte[] newpin);

        [DllImport("System.Data.One.dll")]
        public static extern int R1_GenRandom(System.IntPtr handle, Byte[] buffer);

        /// <summary>
        /// wOffset and wLength are signed 16-bit shorts, so values above 32767 cannot be expressed.
        /// len is written back through ref. bType is passed through as one byte.
        /// </summary>
        [DllImport("System.Data.One.dll")]
        public static extern int R1_Read(System.IntPtr handle, short wOffset, short wLength, Byte[] buf, ref short len, Byte bType);

        [DllImport("System.Data.One.dll")]
        public static extern int R1_Write(System.IntPtr handle, short wOffset, short wLength, Byte[] buf, ref short len, Byte bType);

        /// <summary>
        /// pubkey and prikey are buffers the native side writes the generated keys into, so the
        /// caller reads them afterwards.
        /// </summary>
        [DllImport("System.Data.One.dll")]
        public static extern int R1_GenRSAKey(System.IntPtr handle, Byte bFlag, Byte id, StringBuilder pubkey, StringBuilder prikey);

        [DllImport("System.Data.One.dll")]
        public static extern int R1_SetRSAKey(System.IntPtr handle, Byte bFlag, Byte id, String pubkey, String prikey);

        /// <summary>
        /// bBuf is pinned with dwLen as its int length, so bytes the native side writes into it are
        /// visible to the caller afterwards.
        /// </summary>
        [DllImport("System.Data.One.dll")]
        public static extern int R1_RSAEnc(System.IntPtr handle, Byte bFlag, Byte id, Byte[] bBuf, int dwLen);

        [DllImport("System.Data.One.dll")]
        public static extern int R1_RSADec(System.IntPtr handle, Byte bFlag, Byte id, Byte[] bBuf, int dwLen);

        [DllImport("System.Data.One.dll")]
        public static extern int R1_SetTDesKey(System.IntPtr handle, Byte id, Byte[] buf);

        [DllImport("System.Data.One.dll")]
        public static extern int R1_TDesEnc(System.IntPtr handle, Byte id, Byte[] buf, int dwLen);

        [DllImport("System.Data.One.dll")]
        public static extern int R1_TDesDec(System.IntPtr handle, Byte id, Byte[] buf, int dwLen);

        [DllImport("System.Data.One.dll")]
        public static extern int R1_LEDControl(System.IntPtr handle, byte bFlag);

        [DllImport("System.Data.One.dll")]
        public static extern IntPtr R1_GetErrInfo(int dwError);

        [DllImport("System.Data.One.dll")]
        public static extern int R1_ResetUserPin(System.IntPtr handle);

        [DllImport("System.Data.One.dll")]
        public static extern int R1_ChangeUserPin(System.IntPtr handle, Byte[] oldUserPin, Byte[] newUserPin);
        #endregion
        /// <summary>
        /// Takes the already opened native handle plus the version, hardware ID and product ID
        /// strings for that key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DogRockey1(IntPtr handle,string version,string hid,string pid)
        {
            Handle = handle;
            Version = version;
            HID = hid;
            PID = pid;
        }

        /// <summary>
        /// 获取一个加密狗对象，如果没有插入返回NULL
        /// </summary>
        /// <param name="r1Pid"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DogRockey1 GetOne(string r1Pid,out string error)
        {
            error = null;
            byte[] pid = Encoding.ASCII.GetBytes(r1Pid ?? "");
            long count = 0;
            int ret = R1_Find(pid, ref count);
            if (ret != R1_SUCCESS || count <= 0)
            {
                error = GetErrorInfo(ret);
                return null;
            }
            IntPtr handle = IntPtr.Zero;
            ret = R1_Open(ref handle, pid, 0);
            if (ret != R1_SUCCESS)
            {
                error = GetErrorInfo(ret);
                return null;
            }
            byte major = 0, minor = 0;
            byte[] hid = new byte[R1_HID_LEN];
            if ((ret = R1_GetVersion(handle, ref major, ref minor)) != R1_SUCCESS || (ret = R1_GetHID(handle, hid)) != R1_SUCCESS)
            {
                error = GetErrorInfo(ret);
                R1_Close(handle);
                return null;
            }
            return new DogRockey1(handle, major + "." + minor, BitConverter.ToString(hid).Replace("-", ""), r1Pid);
        }

        /// <summary>
        /// 更改加密狗的USERPIN
        /// </summary>
        /// <param name="userpin"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckUsePin(String userpin, out String message)
        {
            return VerifyUserPin(userpin, out message);
        }

        /// <summary>
        /// 验证USER权限口令并初始化句柄
        /// </summary>
        /// <param name="userPin"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool VerifyUserPin(String userPin, out String error)
        {
            error = null;
            byte tryCount = 0;
            int ret = R1_VerifyUserPin(Handle, Encoding.ASCII.GetBytes(userPin ?? ""), ref tryCount);
            if (ret != R1_SUCCESS)
            {
                error = GetErrorInfo(ret) + "（剩余次数：" + tryCount + "）";
                return false;
            }
            UserPin = userPin;
            return true;
        }

        /// <summary>
        /// 读加密狗
        /// </summary>
        /// <param name="isPublic"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Read(bool isPublic, out String error)
        {
            error = null;
            byte[] buf = new byte[R1_DATA_LEN];
            short len = 0;
            int ret = R1_Read(Handle, 0, R1_DATA_LEN, buf, ref len, isPublic ? R1_PUBLIC_DATA : R1_PRIVATE_DATA);
            if (ret != R1_SUCCESS)
            {
                error = GetErrorInfo(ret);
                return false;
            }
            string text = Encoding.UTF8.GetString(buf, 0, len).TrimEnd('\0');
            if (!isPublic)
            {
                DataPrivate = text;
                return true;
            }
            // 公共区：编号|软件标识|授权码
            string[] parts = text.Split('|');
            NO = parts[0];
            SoftId = parts.Length > 1 ? parts[1] : null;
            Code = parts.Length > 2 ? parts[2] : null;
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetErrorInfo(int retcode)
        {
            if (retcode == R1_SUCCESS)
                return "未找到加密狗";
            try
            {
                return Marshal.PtrToStringAnsi(R1_GetErrInfo(retcode));
            }
            catch (Exception)
            {
                return "加密狗错误：" + retcode;
            }
        }

        /// <summary>
        /// Private, so code outside the class cannot read or replace the handle directly.
        /// </summary>
        private IntPtr handle;
        private IntPtr Handle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return handle;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                handle = value;
            }
        }

        private string version;
        public string Version
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return version;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                version = value;
            }
        }

        private string hid;
        public string HID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return hid;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                hid = value;
            }
        }

        private string no;
        public string NO
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return no;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                no = value;
            }
        }

        private string pid;
        public string PID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return pid;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                pid = value;
            }
        }

        /// <summary>
        /// Readable and writable by any code that holds the instance.
        /// </summary>
        private string userPin;
        public string UserPin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return userPin;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                userPin = value;
            }
        }

        private string dataPrivate;
        public string DataPrivate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return dataPrivate;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                dataPrivate = value;
            }
        }

        private string softId;
        public string SoftId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return softId;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                softId = value;
            }
        }

        private string code;
        public string Code
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return code;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                code = value;
            }
        }
    }
}
