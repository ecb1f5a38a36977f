/*
 * Declares the path segment kinds and the Segment interface, which exposes every position and
 * Variable member on each segment whatever its kind. Also lists adjust handle kinds, lock flags
 * and guide list kinds.
 */
using Talretec.Type;

namespace Talretec.Model.Drawing
{
	public enum eSegmentType
	{
		start,
		close,
		line,
		bezier,
		arc,
	}

	public interface Segment
	{
		eSegmentType Type { get; }

		Position Pos { get; }

		Position Cp1 { get; }
		Position Cp2 { get; }
		Position Last { get; }

		Variable Width { get; }
		Variable Height { get; }
		Variable StartAngle { get; }
		Variable SwingAngle { get; }
	}

	public enum eAdjustType
	{
		ahXY,
		ahPolar,
	}

	public enum eLockType
	{
		noAdjustHandles,
		noChangeArrowheads,
		noChangeAspect,
		noChangeShapeType,
		noEditPoints,
		noGrp,
		noMove,
		noResize,
		noRot,
		noSelect,
		noTextEdit,
		noDrilldown,
		noUngrp,
		noCrop,
	}

	public interface Adjust
	{
		eAdjustType Type { get; }
	}

	public enum eGuideType
	{
		avLst,
		gdLst,
	}
}
