/*
 * Enum of object group types numbered explicitly from 1 to 4.
 */
namespace Common.RootForObjectGroups
{
	public enum ObjectGroupType
	{
		Standart = 1,
		Shell = 2,
		Mover = 3,
        RobotHierarchy = 4
	}
}
