/*
 * Internal text identifiers. Count comes last, so it equals the nine identifiers listed above it.
 */
namespace TRC_Helper.TextDB
{
	enum StringID
	{
		ControllerDisconnectHeading,
		ControllerDisconnectBody,
		QuitGame,
		Yes, 
		No,
		AccountConflict,
		OK,
		Update,
		Cancel,
		Count
	}
}
