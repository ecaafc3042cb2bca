/*
 * Serializable data for a panel output. Output bundles an OutputConfiguration (number and type)
 * with an OutputAttributes block of sixteen boolean options, and inherits IsEnabled.
 * OutputTypeAttributeMapping pairs an integer Type with a list of integer-keyed string values, and
 * carries [Serializable] rather than XML element attributes.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport.Objects
{
    public class Output : BaseObject
    {
        /// <summary>
        /// Leaves Configuration and Attributes null, so code reading a deserialized Output must
        /// allow for either element being absent.
        /// </summary>
        public Output()
        {

        }
        public Output(OutputConfiguration configuration, OutputAttributes attributes)
        {
            this.Configuration = configuration;
            this.Attributes = attributes;
        }

        [XmlElement(ElementName = "Configuration")]
        public OutputConfiguration Configuration
        { get; set; }

        [XmlElement(ElementName = "Attributes")]
        public OutputAttributes Attributes
        { get; set; }
    }

    public class OutputConfiguration
    {
        private int _outputType;
        public OutputConfiguration()
        {

        }

        /// <summary>
        /// Takes the number before the type, the reverse of the property order below; both are
        /// ints, so the compiler does not catch swapped arguments.
        /// </summary>
        public OutputConfiguration(int outputNumber, int outputType)
        {
            this.OutputNumber = outputNumber;
            this.OutputType = outputType;

        }

        [XmlElement(ElementName = "OutputType")]
        public int OutputType
        {
            get { return this._outputType; }
            set { this._outputType = value; }
        }

        [XmlElement(ElementName = "OutputNumber")]
        public int OutputNumber
        { get; set; }
    }

    public class OutputAttributes
    {
        public OutputAttributes()
        {

        }

        /// <summary>
        /// The sixteen flags are positional, with OptionN receiving the Nth argument. None has an
        /// XmlElement attribute, so each is written under its property name, Option1 to Option16.
        /// </summary>
        public OutputAttributes(bool option1, bool option2, bool option3, bool option4, bool option5, bool option6, bool option7, bool option8, bool option9
            , bool option10, bool option11, bool option12, bool option13, bool option14, bool option15, bool option16)
        {
            this.Option1 = option1;
            this.Option2 = option2;
            this.Option3 = option3;
            this.Option4 = option4;
            this.Option5 = option5;
            this.Option6 = option6;
            this.Option7 = option7;
            this.Option8 = option8;
            this.Option9 = option9;
            this.Option10 = option10;
            this.Option11 = option11;
            this.Option12 = option12;
            this.Option13 = option13;
            this.Option14 = option14;
            this.Option15 = option15;
            this.Option16 = option16;
        }

        public bool Option1
        { get; set; }

        public bool Option2
        { get; set; }

        public bool Option3
        { get; set; }

        public bool Option4
        { get; set; }

        public bool Option5
        { get; set; }

        public bool Option6
        { get; set; }

        public bool Option7
        { get; set; }

        public bool Option8
        { get; set; }

        public bool Option9
        { get; set; }

        public bool Option10
        { get; set; }

        public bool Option11
        { get; set; }

        public bool Option12
        { get; set; }

        public bool Option13
        { get; set; }

        public bool Option14
        { get; set; }

        public bool Option15
        { get; set; }

        public bool Option16
        { get; set; }
    }

    [Serializable]
    public class OutputTypeAttributeMapping
    {
        public int Type
        { get; set; }

        public List<Attribute> Attributes
        { get; set; }
    }

    /// <summary>
    /// Inside this namespace the name Attribute resolves to this class rather than
    /// System.Attribute, because types of the enclosing namespace are found before those brought in
    /// by using System; List&lt;Attribute&gt; above relies on that.
    /// </summary>
    [Serializable]
    public class Attribute
    {
        public int Key
        { get; set; }
        public string Value
        { get; set; }
    }
}
