/*
 * Constants of the R1 dongle interface that DogRockey1 uses.
 */
namespace Common
{
    public static class AD
    {
        public const int R1_SUCCESS = 0;
        public const byte R1_PUBLIC_DATA = 0;
        public const byte R1_PRIVATE_DATA = 1;
        public const short R1_DATA_LEN = 256;
        public const int R1_HID_LEN = 8;
    }
}
