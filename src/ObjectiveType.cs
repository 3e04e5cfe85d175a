/*
 * Mission objective kinds, which XmlSerializer reads and writes using the XmlEnum name given for
 * each member.
 */
using System.Xml.Serialization;

public enum ObjectiveType
{
	/// <summary>
	/// Unknown is member 0, so it is the enum's default value.
	/// </summary>
	[XmlEnum("")]
	Unknown,

	[XmlEnum("TakeOff")]
	TakeOff,

	[XmlEnum("Landing")]
	Landing,

	[XmlEnum("Flight")]
	Flight,

	[XmlEnum("FlyAbove")]
	FlyAbove,

	[XmlEnum("FlyThrough")]
	FlyThrough,

	[XmlEnum("Photo")]
	Photo,

	[XmlEnum("Locate")]
	Locate,

	[XmlEnum("ComboFlight")]
	ComboFlight,

	[XmlEnum("Destroy")]
	Destroy,
};
