/*
 * Adds a server IP and port to UpdateHostData; the port starts at 0.
 */
using System.Collections.Generic;
using Common.Entity;


namespace Common
{
    public partial class UpdateHostData
    {
        public string ServerIp { get; set; }
        public int ServerPort { get; set; } = 0;
    }
}
