/*
 * Implements IDogR1CodeMaker for code version J. It exposes read-only version, code type and dog
 * type strings, a DogHID with a setter, a licence lookup, and dog information as a
 * string-to-string dictionary. One shared object is created in the static Instance field. Private
 * helpers take a hardware ID string and an arbitrary string and return strings.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using log4net;
using Common;

namespace Common
{
    class DogR1CodeMaker_Version_J : IDogR1CodeMaker
    {
        public string CodeVersion
        {
            get
            {
                return null;
            }
        }

        public string CodeType
        {
            get
            {
                return null;
            }
        }

        public string DogType
        {
            get
            {
                return null;
            }
        }

        public string DogHID
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public string FindLicenseFromDog()
        {
            return null;
        }

        public Dictionary<string, string> GetDogInfo()
        {
            return null;
        }

        private string GetCodeFromHID(string hid)
        {
            return null;
        }

        private string GetStringMd5_16(string str)
        {
            return null;
        }

        /// <summary>
        /// Instance is a public static field, not readonly, so any code in the program can replace
        /// it. It is created when the type is first used.
        /// </summary>
        public static DogR1CodeMaker_Version_J Instance = new DogR1CodeMaker_Version_J();
    }
}
