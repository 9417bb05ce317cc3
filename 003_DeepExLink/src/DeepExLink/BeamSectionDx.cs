namespace DeepExLink
{
	public partial class BeamSectionDx
	{
		/// <summary>
		/// The closed outline of the cross-section in its XY plane, centred on the section's axis,
		/// built from the section's fields for the given dxTypes.beam code. Pipes and cylinders
		/// are a circle of diameter H: two vertices with bulge 1. Null for empty, custom and
		/// unknown codes.
		/// </summary>
		public Polyline3D GetSectionGeneratorByType(int type)
		{
			double h = H / 2.0;
			double b = Bf / 2.0;
			switch (type)
			{
				case dxTypes.beam.HBEAM:
					return Outline(-b, -h, b, -h, b, -h + Tf, Tw / 2, -h + Tf, Tw / 2, h - Tf, b, h - Tf,
						b, h, -b, h, -b, h - Tf, -Tw / 2, h - Tf, -Tw / 2, -h + Tf, -b, -h + Tf);
				case dxTypes.beam.HBEAM_ASYMETRIC:
					double bb = Bfbot / 2.0;
					return Outline(-bb, -h, bb, -h, bb, -h + Tfbot, Tw / 2, -h + Tfbot, Tw / 2, h - Tf, b, h - Tf,
						b, h, -b, h, -b, h - Tf, -Tw / 2, h - Tf, -Tw / 2, -h + Tfbot, -bb, -h + Tfbot);
				case dxTypes.beam.CHANNEL_SINGLE:
					return Outline(-b, -h, b, -h, b, -h + Tf, -b + Tw, -h + Tf, -b + Tw, h - Tf, b, h - Tf, b, h, -b, h);
				case dxTypes.beam.LBEAM:
					return Outline(-b, -h, b, -h, b, -h + Tf, -b + Tw, -h + Tf, -b + Tw, h, -b, h);
				case dxTypes.beam.RECTANGLE_SOLID:
				case dxTypes.beam.RECTANGLE_HOLLOW:
					return Outline(-b, -h, b, -h, b, h, -b, h);
				case dxTypes.beam.PIPE:
				case dxTypes.beam.CYLINDER:
					Polyline3D circle = Outline(-h, 0, h, 0);
					circle.VertexList[0].SetBulge(1);
					circle.VertexList[1].SetBulge(1);
					return circle;
				default:
					return null;
			}
		}

		private static Polyline3D Outline(params double[] xy)
		{
			Polyline3D outline = new Polyline3D() { isClosed = true };
			for (int i = 0; i < xy.Length; i += 2)
			{
				outline.AddVertex(new Vertex(xy[i], xy[i + 1], 0));
			}
			return outline;
		}
	}
}
