/*
 * A code maker for the R1 dongle, one for each code version.
 */
using System.Collections.Generic;

namespace Common
{
    interface IDogR1CodeMaker
    {
        string CodeVersion { get; }
        string CodeType { get; }
        string DogType { get; }
        string DogHID { get; set; }
        string FindLicenseFromDog();
        Dictionary<string, string> GetDogInfo();
    }
}
