/*
 * Stores a line segment as four start and end coordinates plus a width, serialized as a data
 * contract with the short member names SX, SY, EX, EY and W. Endpoints is write-only and copies a
 * segment's X and Y into the four coordinates; the constructor sets the line through it.
 */
using System.Runtime.Serialization;
using DialogState = Msf.Geometry.Segment;

namespace ZalriZo.Data
{
	[DataContract]
	internal class SubviewLine
	{
		private double startX;
		private double startY;
		private double endX;
		private double endY;
		private double width;
		internal SubviewLine(in DialogState segment, double lineWidth)
		{
			Endpoints = segment;
			Width = lineWidth;
		}

		[DataMember(Name = "SX")]
		public double SX
		{
			get
			{
				return startX;
			}
			set
			{
				startX = value;
			}
		}

		[DataMember(Name = "SY")]
		public double SY
		{
			get
			{
				return startY;
			}
			set
			{
				startY = value;
			}
		}

		[DataMember(Name = "EX")]
		public double EX
		{
			get
			{
				return endX;
			}
			set
			{
				endX = value;
			}
		}

		[DataMember(Name = "EY")]
		public double EY
		{
			get
			{
				return endY;
			}
			set
			{
				endY = value;
			}
		}

		[DataMember(Name = "W")]
		public double Width
		{
			get
			{
				return width;
			}
			set
			{
				width = value;
			}
		}

		internal DialogState Endpoints
		{
			set
			{
				SX = value.Start.X;
				SY = value.Start.Y;
				EX = value.End.X;
				EY = value.End.Y;
			}
		}
	}
}
