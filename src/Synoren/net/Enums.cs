using System.Security.Cryptography;

namespace Synoren.net
{
}
