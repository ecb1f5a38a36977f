/*
 * Writes a connector shape as a cxnSp element: first its non-visual part with name, id, locks and
 * the start and end connection references, then the shape properties through ShapePropertyWriter,
 * then the style through StyleWriter. All settings are fixed at Create and kept in readonly
 * fields. Each Write call builds a fresh ShapePropertyWriter from them, so one instance can write
 * several connections in turn. Structural elements use Prefix, while the connection references and
 * locks use DrawingMLPrefix.
 */
using System;
using Talretec.IO;
using Talretec.Model.Drawing;
using Talretec.Type;

namespace Talretec.Filter.Drawing
{
    internal sealed class ConnectionWriter
    {
		/// <summary>
		/// The output target shared by every method; all elements of one connection are appended to
		/// it in call order.
		/// </summary>
		private readonly XmlWriter writer;
        private readonly string prefix;
        private readonly string drawingMLPrefix;
        /// <summary>
        /// relationPrefix, relationships and imageSaveManager are not checked here and are only
        /// passed on to ShapePropertyWriter.
        /// </summary>
        private readonly string relationPrefix;
        private readonly Relationships relationships;
        private readonly ImageSaveManager imageSaveManager;
        /// <summary>
        /// The resolution is forwarded to ShapePropertyWriter; this class does no unit conversion
        /// itself.
        /// </summary>
        private readonly int dpi;

        private XmlWriter Writer
        {
            get { return this.writer; }
        }

        private string Prefix
        {
            get { return this.prefix; }
        }

        private string DrawingMLPrefix
        {
            get { return this.drawingMLPrefix; }
        }

        private string RelationPrefix
        {
            get { return this.relationPrefix; }
        }

        private Relationships Relationships
        {
            get { return this.relationships; }
        }

        private ImageSaveManager ImageSaveManager
        {
            get { return this.imageSaveManager; }
        }

        private int Dpi
        {
            get { return this.dpi; }
        }

        /// <summary>
        /// Private so that instances are made only through Create; only the writer and the two
        /// prefixes are asserted non-null.
        /// </summary>
        private ConnectionWriter(XmlWriter writer, string prefix, string drawingMLPrefix, string relationPrefix, Relationships relationships, 
            ImageSaveManager imageSaveManager, int dpi)
        {
            Debug.AssertThrow(writer != null, eErrorCode.Precondition);
            Debug.AssertThrow(prefix != null, eErrorCode.Precondition);
            Debug.AssertThrow(drawingMLPrefix != null, eErrorCode.Precondition);

			this.writer = writer;
            this.prefix = prefix;
            this.drawingMLPrefix = drawingMLPrefix;
            this.relationPrefix = relationPrefix;
            this.relationships = relationships;
            this.imageSaveManager = imageSaveManager;
            this.dpi = dpi;
        }

        public static ConnectionWriter Create(XmlWriter writer, string prefix, string drawingMLPrefix, string relationPrefix, Relationships relationships, 
            ImageSaveManager imageSaveManager, int dpi)
        {
            return new ConnectionWriter(writer, prefix, drawingMLPrefix, relationPrefix, relationships, imageSaveManager, dpi);
        }

        /// <summary>
        /// The child order is fixed as nvCxnSpPr, then shape properties, then style; reordering
        /// these calls changes the element order in the output.
        /// </summary>
        public void Write(Connection connection)
        {
            Debug.AssertThrow(connection != null, eErrorCode.Precondition);

            // 연결선을 쓴다.
            this.Writer.StartElement(this.Prefix, "cxnSp");
            {
                // 연결선 정보
                this.WriteNvCxnSpPr(connection);

                // 도형 속성
                ShapePropertyWriter shapePropertyWriter = ShapePropertyWriter.Create(this.Writer, this.Prefix, this.DrawingMLPrefix,
                    this.RelationPrefix, this.Relationships, this.ImageSaveManager, this.Dpi);
                shapePropertyWriter.Write(connection.ShapeProperty);

                // 도형 효과
                StyleWriter.Write(this.Writer, this.Prefix, this.DrawingMLPrefix, connection.Style);
            }
            this.Writer.EndElement();
        }

        /// <summary>
        /// Wraps the three non-visual parts in the order cNvPr, cNvCxnSpPr, nvPr; the first and
        /// last come from the NvPrWriter helpers that pictures use as well.
        /// </summary>
        private void WriteNvCxnSpPr(Connection connection)
        {
            Debug.AssertThrow(connection != null, eErrorCode.Precondition);

			// nv 연결선 속성
            this.Writer.StartElement(this.Prefix, "nvCxnSpPr");
            {
                // 연결선
                NvPrWriter.WriteCNvPr(this.Writer, this.Prefix, connection);

				// 연결점 참조
                this.WriteCNvCxnSpPr(connection);

                // Shape Properties
                NvPrWriter.WriteNvPr(this.Writer, this.Prefix, connection);
            }
            this.Writer.EndElement();
        }

		/// <summary>
		/// Locks are written first, so cxnSpLocks precedes stCxn and endCxn inside cNvCxnSpPr.
		/// Either endpoint may be null, and its reference is then left out; with no locks and no
		/// endpoints the result is an empty cNvCxnSpPr.
		/// </summary>
		private void WriteCNvCxnSpPr(Connection connection)
        {
            Debug.AssertThrow(connection != null, eErrorCode.Precondition);

            this.Writer.StartElement(this.Prefix, "cNvCxnSpPr");
            {
                // 잠금 플래그
                this.WriteLocks(connection.Locks);

				// The Start end is written before the Last end, so in the output stCxn comes
				// ahead of endCxn, as the schema requires.
				if (connection.Start != null)
                {
					// id and idx come from the Start endpoint's Id and Index, each converted to
					// text.
					this.Writer.StartElement(this.DrawingMLPrefix, "stCxn",
                        //stCxn.id
                        Attrib.Create("id", TypeConverter.ToString(connection.Start.Id)),
                        //stCxn.idx
                        Attrib.Create("idx", TypeConverter.ToString(connection.Start.Index)));
                    this.Writer.EndElement();
                }

                if (connection.Last != null)
                {
					this.Writer.StartElement(this.DrawingMLPrefix, "endCxn",
                        //endCxn.id
                        Attrib.Create("id", TypeConverter.ToString(connection.Last.Id)),
						//endCxn.idx
						Attrib.Create("idx", TypeConverter.ToString(connection.Last.Index)));
                    this.Writer.EndElement();
                }
            }
            this.Writer.EndElement();
        }

        /// <summary>
        /// Writes cxnSpLocks only when a flag set is given. Each flag that reads true adds an
        /// attribute with the value true, and unset flags are left out rather than written as
        /// false. Attribute order follows the code, not the flag set, so a set holding noRot and
        /// noMove yields noMove before noRot. Unlike the picture version, this list has no noCrop.
        /// </summary>
        private void WriteLocks(Flag<eLockType> locks)
        {
            if (locks == null)
                return;

            // An empty flag set still produces a bare cxnSpLocks element.
            this.Writer.StartElement(this.DrawingMLPrefix, "cxnSpLocks");
            {
                // noAdjustHandles
                if (locks[eLockType.noAdjustHandles] == true)
                    this.Writer.Attrib("noAdjustHandles", "true");

                    // noChangeArrowheads
                if (locks[eLockType.noChangeArrowheads] == true)
                    this.Writer.Attrib("noChangeArrowheads", "true");

                    // noChangeAspect
                if (locks[eLockType.noChangeAspect] == true)
                    this.Writer.Attrib("noChangeAspect", "true");

                    // noChangeShapeType
                if (locks[eLockType.noChangeShapeType] == true)
                    this.Writer.Attrib("noChangeShapeType", "true");

                    // noEditPoints
                if (locks[eLockType.noEditPoints] == true)
                    this.Writer.Attrib("noEditPoints", "true");

                    // noGrp
                if (locks[eLockType.noGrp] == true)
                    this.Writer.Attrib("noGrp", "true");

                    // noMove
                if (locks[eLockType.noMove] == true)
                    this.Writer.Attrib("noMove", "true");

                    // noResize
                if (locks[eLockType.noResize] == true)
                    this.Writer.Attrib("noResize", "true");

                    // noRot
                if (locks[eLockType.noRot] == true)
                    this.Writer.Attrib("noRot", "true");

                    // noSelect
                if (locks[eLockType.noSelect] == true)
                    this.Writer.Attrib("noSelect", "true");
            }
            this.Writer.EndElement();
        }
    }
}
