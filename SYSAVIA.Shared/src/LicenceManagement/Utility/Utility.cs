// ManagementAdapter imports this namespace; nothing in it is used.
namespace SYSAVIA.Shared.LicenceManagement.Utility
{
}
