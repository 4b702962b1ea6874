// Imported by the store screens; nothing is called through it.
namespace ThriftDataModel.Extensions
{
}
