/*
 * Enumerates compression modes as integer codes: 0 for none, 1 for Zlib.
 */
using ICDNBase;
using ICDNLib;
using System.Web;
using System.Web.Services;
using System.Data.SqlClient;
using ADODB;
using System.Security.Cryptography;

namespace AdeClient
{
    enum CompressionType
    {
        None = 0,
        Zlib = 1
    };
}
