/*
 * Request shapes for updating topology inputs: a shared parameter name and value, extended with a
 * resource name and input type for requirement inputs.
 */
namespace BRAVEBEX.TestShell.Server.ResourceManagement.Service.Domain.TopologyAggregate
{
	[System.Serializable]
	public class UpdateTopologyInputsRequest
	{
		public string ParamName { get; set; }

		public string Value { get; set; }
	}

	[System.Serializable]
	public class UpdateTopologyGlobalInputsRequest : UpdateTopologyInputsRequest
	{

	}

	[System.Serializable]
	public class UpdateTopologyRequirementsInputsRequest : UpdateTopologyInputsRequest
	{
		public string ResourceName { get; set; }

		public ValraLor.ResourceManagement.Service.APIService.InputType Type { get; set; }
	}


	[System.Serializable]
	public class UpdateTopologyAdditionalInfoInputsRequest : UpdateTopologyInputsRequest
	{
		public string ResourceName { get; set; }
	}
}
