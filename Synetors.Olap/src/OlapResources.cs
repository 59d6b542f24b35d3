/*
 * Holds the resource keys and resolves their localized text through SR.GetString; the composition
 * and container classes pass these keys for their exception messages.
 */
namespace Synetors.Olap
{
	public static class OlapResources
	{
        public const string NotSupportedObjectTypeStringConstant = @"NotSupportedObjectType";
        public const string MissingConstructorStringConstant = @"MissingConstructor";
        public const string ClassRequiredStringConstant = @"ClassRequired";
        public const string WrongCubeStringConstant = @"WrongCube";

        public static string GetString(string resourceName)
        {
            return SR.GetString(resourceName);
        }
	}
}
