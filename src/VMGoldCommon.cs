// Namespaces that the masters' using lines name and that hold nothing this library calls.
namespace VMGoldCommon
{
}

namespace Bralerio.Shared.VMGold.DataEntities
{
}
