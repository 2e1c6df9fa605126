// Stand-in for the hardware licence key (a USB dongle) that the server's licence check asks
// for. No such key can be had on this machine, so the check always fails.
namespace RendaDex.Media.Validate
{
    public static class DogChecker
    {
        /// <summary>
        /// Zero when the key is found; here always -1, no key.
        /// </summary>
        public static int Valid()
        {
            return -1;
        }
    }
}
