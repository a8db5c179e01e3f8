// CustomerAccountNumbersHelper and KontrahentUtils import these namespaces, which no part holds; nothing in the code
// uses a type from them.
namespace OptimaCore.OptimaPortal.Common.DomainModel.SDK.ERP.DataModel
{
}

namespace OptimaCore.OptimaPortal.Common.DomainModel.ERP.Core.KBD.DataModel
{
}

namespace Optima.Models.Entities
{
}

namespace Oaceo.Kk.DataAccess
{
}
