using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Xml.Serialization;
namespace DeepExLink
{
	[GuidAttribute("8cfef509-0f65-11d7-b466-004005a0b443"),
		ClassInterface(ClassInterfaceType.AutoDual)]

	[ComVisible(true)]
	[ProgId("db_project")]
	[XmlInclude(typeof(DeepExLink.BeamTypeDx))]
	[XmlInclude(typeof(DeepExLink.ComponentCollectionDx))]
	public class DeepExProject
	{
		public List<DeepExLink.SiteModelDx> SiteModelList = new List<DeepExLink.SiteModelDx>();
		public int CurrentModelIndex = 0;

		public DeepExLink.DeepExRefTypeDatabase GlobalProjectDB = new DeepExLink.DeepExRefTypeDatabase();

		/// <summary>
		/// Points the static dbRef fields at this instance's database; constructing another project
		/// redirects every type to the new one.
		/// </summary>
		public DeepExProject()
		{
			SetDatabaseReferences(GlobalProjectDB);

			// The list is always empty here, so each new project starts with one model;
			// XmlSerializer also runs this constructor and then appends the saved models.
			if (SiteModelList.Count == 0)
			{
				SiteModelList.Add(new DeepExLink.SiteModelDx());
			}

		}


		/// <summary>
		/// Call after deserialising: it drops the default model the constructor added, rebuilds the
		/// tag dictionaries, and re-points the static references.
		/// </summary>
		public void RegenerateDictionaries()
		{
			// Backwards compatability
			if (SiteModelList.Count > 1)
			{
				SiteModelList.RemoveAt(0);
			}
			GlobalProjectDB.RegenerateDictionaries();
			SetDatabaseReferences(GlobalProjectDB);
		}

		/// <summary>
		/// Audits every wall segment of every wall perimeter of every model with AuditItems and
		/// returns the total number of items fixed.
		/// </summary>
		public int AuditAndFix()
		{
			int count = 0;
			foreach (var model in SiteModelList)
				foreach (var perimeter in model.WallPerimeterList)
					foreach (var segment in perimeter.WallSegments)
						count += segment.AuditItems();
			return count;
		}

		/// <summary>
		/// The current model is the last in the list; CurrentModelIndex is not consulted, and an
		/// empty list throws.
		/// </summary>
		public DeepExLink.SiteModelDx CurrentModel()
		{
			return SiteModelList[SiteModelList.Count - 1];
		}
		/// <summary>
		/// The new model is not added to SiteModelList; the caller must add it.
		/// </summary>
		public DeepExLink.SiteModelDx CreateNewModel(string tag)
		{
			DeepExLink.SiteModelDx model = new DeepExLink.SiteModelDx();
			model.Tag = tag;
			model.Name = tag;

			return model;
		}

		public bool ExportToXML(string filename)
		{
			return DeepExLink.Utilities.XML.ExportToXML(this, filename);
		}

		/// <summary>
		/// Any failure, from a missing file to malformed XML, yields null with the exception
		/// discarded and the static references back on the database they had; dictionaries still
		/// need RegenerateDictionaries afterwards.
		/// </summary>
		public static DeepExProject ImportFromXML(string filename)
		{
			DeepExLink.DeepExRefTypeDatabase currentDB = DeepExLink.DeepExEntity.dbRef;
			try
			{
				DeepExProject project = null;

				XmlSerializer xmlser = new XmlSerializer(typeof(DeepExProject));
				using (FileStream fs = new FileStream(filename, System.IO.FileMode.Open))
				using (StreamReader reader = new StreamReader(fs))
				{
					project = (DeepExProject)xmlser.Deserialize(reader);
				}

				return project;
			}
			catch
			{
				// The constructor already ran for the failed document and re-pointed the statics.
				SetDatabaseReferences(currentDB);
				return null;
			}
		}
		/// <summary>
		/// The reader is not disposed here, so the caller's stream stays open and keeps ownership.
		/// </summary>
		public static DeepExProject ImportFromXMLstream(Stream stream)
		{
			DeepExLink.DeepExRefTypeDatabase currentDB = DeepExLink.DeepExEntity.dbRef;
			try
			{
				DeepExProject project = null;

				XmlSerializer xmlser = new XmlSerializer(typeof(DeepExProject));
				System.IO.StreamReader reader = new StreamReader(stream);

				project = (DeepExProject)xmlser.Deserialize(reader);

				return project;
			}
			catch
			{
				// The constructor already ran for the failed document and re-pointed the statics.
				SetDatabaseReferences(currentDB);
				return null;
			}
		}

		/// <summary>
		/// Points the static dbRef fields of every type at db.
		/// </summary>
		static void SetDatabaseReferences(DeepExLink.DeepExRefTypeDatabase db)
		{
			DeepExLink.DeepExEntity.dbRef = db;
			DeepExLink.SiteModelDx.dbRef = db;
			DeepExLink.StageDx.dbRef = db;
			DeepExLink.ComponentCollectionDx.dbRef = db;
		}

		public class DuplicateDefinitionException : Exception
		{
			public DuplicateDefinitionException()
			{
			}

			public DuplicateDefinitionException(string message) : base(message)
			{
			}

			public DuplicateDefinitionException(string message, Exception inner) : base(message, inner)
			{
			}
		}

		public class KeyNotFoundException : Exception
		{
			public KeyNotFoundException()
			{
			}

			public KeyNotFoundException(string message) : base(message)
			{
			}

			public KeyNotFoundException(string message, Exception inner) : base(message, inner)
			{
			}
		}
	}
}
