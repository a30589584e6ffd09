/*
 * Checks an XML orders document against a fixed schema held as a string and signals failure by
 * throwing. Validate parses the schema, loads the document into an XDocument and validates it. The
 * handler turns each reported validation event into an XmlSchemaValidationException, so the caller
 * learns of the first problem through that exception. A normal return means no event was raised.
 * Nothing is cached, and every call parses the schema again.
 */
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using PX.Data;

namespace DorriDor
{
    public class SSXsdValidator
    {
        /// <summary>
        /// Root Orders holds zero or more Order elements and an optional pages attribute of type
        /// xs:short. Order, Customer and Item children use xs:all, so they may come in any order
        /// but each at most once. Order requires OrderNumber, OrderDate, OrderStatus, LastModified,
        /// OrderTotal, Customer and Items, and Items may be empty. An item needs SKU, Name, an
        /// xs:int Quantity and UnitPrice. ShipTo requires Name, Address1, City, PostalCode and a
        /// two-character Country. The named String types cap length, String50 at 50 characters, and
        /// Email adds no restriction.
        /// </summary>
        private static readonly string _schema =
            @"
        <xs:schema attributeFormDefault=""unqualified"" elementFormDefault=""qualified"" xmlns:xs=""http://www.w3.org/2001/XMLSchema"">
          <xs:element name=""Orders"">
            <xs:complexType>
              <xs:sequence>
                <xs:element name=""Order"" maxOccurs=""unbounded"" minOccurs=""0"">
                  <xs:complexType>
                    <xs:all>
                      <xs:element type=""String50"" name=""OrderID"" minOccurs=""0""/>
                      <xs:element type=""String50"" name=""OrderNumber""/>
                      <xs:element type=""DateTime"" name=""OrderDate""/>
                      <xs:element type=""String50"" name=""OrderStatus""/>
                      <xs:element type=""DateTime"" name=""LastModified""/>
                      <xs:element type=""String100"" name=""ShippingMethod"" minOccurs=""0""/>
                      <xs:element type=""String50"" name=""PaymentMethod"" minOccurs=""0""/>
                      <xs:element type=""xs:decimal"" name=""OrderTotal""/>
                      <xs:element type=""xs:decimal"" name=""TaxAmount"" minOccurs=""0""/>
                      <xs:element type=""xs:decimal"" name=""ShippingAmount"" minOccurs=""0""/>
                      <xs:element type=""String1000"" name=""CustomerNotes"" minOccurs=""0""/>
                      <xs:element type=""String1000"" name=""InternalNotes"" minOccurs=""0""/>
                      <xs:element type=""xs:boolean"" name=""Gift"" minOccurs=""0""/>
                      <xs:element type=""String1000"" name=""GiftMessage"" minOccurs=""0""/>
                      <xs:element type=""String100"" name=""CustomField1"" minOccurs=""0""/>
                      <xs:element type=""String100"" name=""CustomField2"" minOccurs=""0""/>
                      <xs:element type=""String100"" name=""CustomField3"" minOccurs=""0""/>
                      <xs:element type=""String100"" name=""RequestedWarehouse"" minOccurs=""0""/>
                      <xs:element type=""String50"" name=""Source"" minOccurs=""0"" />
                      <xs:element name=""Customer"">
                        <xs:complexType>
                          <xs:all>
                            <xs:element type=""String100"" name=""CustomerCode""/>
                            <xs:element name=""BillTo"">
                              <xs:complexType>
                                <xs:all>
                                   <xs:element type=""String100"" name=""Name""/>
                                   <xs:element type=""String100"" name=""Company"" minOccurs=""0""/>
                                   <xs:element type=""String50"" name=""Phone"" minOccurs=""0""/>
                                   <xs:element type=""Email"" name=""Email"" minOccurs=""0""/>
                                    <xs:element type=""String200"" name=""Address1"" minOccurs=""0""/>
                                   <xs:element type=""String200"" name=""Address2"" minOccurs=""0""/>
                                   <xs:element type=""String100"" name=""City"" minOccurs=""0""/>
                                   <xs:element type=""String100"" name=""State"" minOccurs=""0""/>
                                   <xs:element type=""String50"" name=""PostalCode"" minOccurs=""0""/>
                                   <xs:element type=""StringExactly2"" name=""Country"" minOccurs=""0""/>
                                </xs:all>
                              </xs:complexType>
                            </xs:element>
                            <xs:element name=""ShipTo"">
                              <xs:complexType>
                                <xs:all>
                                  <xs:element type=""String100"" name=""Name""/>
                                  <xs:element type=""String100"" name=""Company"" minOccurs=""0""/>
                                  <xs:element type=""String200"" name=""Address1""/>
                                  <xs:element type=""String200"" name=""Address2"" minOccurs=""0""/>
                                  <xs:element type=""String100"" name=""City""/>
                                  <xs:element type=""String100"" name=""State"" minOccurs=""0""/>
                                  <xs:element type=""String50"" name=""PostalCode"" minOccurs=""1""/>
                                  <xs:element type=""StringExactly2"" name=""Country""/>
                                  <xs:element type=""String50"" name=""Phone"" minOccurs=""0""/>
                                </xs:all>
                              </xs:complexType>
                            </xs:element>
                          </xs:all>
                        </xs:complexType>
                      </xs:element>
                      <xs:element name=""Items"">
                        <xs:complexType>
                          <xs:sequence>
                            <xs:element name=""Item"" maxOccurs=""unbounded"" minOccurs=""0"">
                              <xs:complexType>
                                <xs:all>
                                  <xs:element type=""String50"" name=""LineItemID"" minOccurs=""0""/>
                                  <xs:element type=""String100"" name=""SKU""/>
                                  <xs:element type=""String200"" name=""Name""/>
                                  <xs:element type=""xs:boolean"" name=""Adjustment"" minOccurs=""0""/>
                                  <xs:element type=""xs:anyURI"" name=""ImageUrl"" minOccurs=""0""/>
                                  <xs:element type=""xs:decimal"" name=""Weight"" minOccurs=""0""/>
                                  <xs:element name=""WeightUnits"" minOccurs=""0"">
                                    <xs:simpleType>
                                      <xs:restriction base=""xs:string"">
                                        <xs:pattern value=""pound|pounds|lb|lbs|gram|grams|gm|oz|ounces|Pound|Pounds|Lb|Lbs|Gram|Grams|Gm|Oz|Ounces|POUND|POUNDS|LB|LBS|GRAM|GRAMS|GM|OZ|OUNCES""/>
                                      </xs:restriction>
                                    </xs:simpleType>
                                  </xs:element>
                                  <xs:element type=""xs:int"" name=""Quantity""/>
                                  <xs:element type=""xs:decimal"" name=""UnitPrice""/>
                                  <xs:element type=""String100"" name=""Location"" minOccurs=""0""/>
                                  <xs:element name=""Options"" minOccurs=""0"">
                                    <xs:complexType>
                                      <xs:sequence>
                                        <xs:element name=""Option"" maxOccurs=""100"" minOccurs=""0"">
                                          <xs:complexType>
                                            <xs:all>
                                              <xs:element type=""String100"" name=""Name""/>
                                              <xs:element type=""String100"" name=""Value""/>
                                              <xs:element type=""xs:decimal"" name=""Weight"" minOccurs=""0""/>
                                            </xs:all>
                                          </xs:complexType>
                                        </xs:element>
                                      </xs:sequence>
                                    </xs:complexType>
                                  </xs:element>
                                </xs:all>
                              </xs:complexType>
                            </xs:element>
                          </xs:sequence>
                        </xs:complexType>
                      </xs:element>
                    </xs:all>
                  </xs:complexType>
                </xs:element>
              </xs:sequence>
              <xs:attribute type=""xs:short"" name=""pages""/>
            </xs:complexType>
          </xs:element>
          <xs:simpleType name=""DateTime"">
            <xs:restriction base=""xs:string"">
              <xs:pattern value=""[0-9][0-9]?/[0-9][0-9]?/[0-9][0-9][0-9]?[0-9]? [0-9][0-9]?:[0-9][0-9]?:?[0-9]?[0-9]?. ?[aApP]?[mM]?""/>
            </xs:restriction>
          </xs:simpleType>
          <xs:simpleType name=""Email"">
            <xs:restriction base=""xs:string"">
            </xs:restriction>
          </xs:simpleType>
          <xs:simpleType name=""StringExactly2"">
            <xs:restriction base=""xs:string"">
              <xs:minLength value=""2""/>
              <xs:maxLength value=""2""/>
            </xs:restriction>
          </xs:simpleType>
          <xs:simpleType name=""String30"">
            <xs:restriction base=""xs:string"">
              <xs:maxLength value=""30""/>
            </xs:restriction>
          </xs:simpleType>
          <xs:simpleType name=""String50"">
            <xs:restriction base=""xs:string"">
              <xs:maxLength value=""50""/>
            </xs:restriction>
          </xs:simpleType>
          <xs:simpleType name=""String100"">
            <xs:restriction base=""xs:string"">
              <xs:maxLength value=""100""/>
            </xs:restriction>
          </xs:simpleType>
          <xs:simpleType name=""String200"">
            <xs:restriction base=""xs:string"">
              <xs:maxLength value=""200""/>
            </xs:restriction>
          </xs:simpleType>
          <xs:simpleType name=""String1000"">
            <xs:restriction base=""xs:string"">
              <xs:maxLength value=""1000""/>
            </xs:restriction>
          </xs:simpleType>
        </xs:schema>
        ";

        /// <summary>
        /// Takes the complete text of an Orders document and returns only when the schema parsed
        /// and no validation event was raised; otherwise the exception propagates. A null xml fails
        /// in the StringReader constructor with ArgumentNullException.
        /// </summary>
        public static void Validate(string xml)
        {
            XmlSchemaSet schemaSet = new XmlSchemaSet();
            // The callback makes a schema that fails to parse throw an XmlSchemaException, so a
            // broken schema string stops the call before the document is read.
            XmlSchema schema = XmlSchema.Read(new StringReader(_schema),
                (sender, args) =>
                {
                    // The message is fixed, and the parser's own detail in args is not passed on.
                    throw new XmlSchemaException($"Invalid Xml Schema Definition: couldn't parse it properly.");
                });

            // The schema declares no targetNamespace, so the document's elements must be in no
            // namespace to be matched by it.
            schemaSet.Add(schema);

            XmlReader reader = XmlReader.Create(new StringReader(xml));
            // Load reads the whole document; malformed XML throws XmlException here, before any
            // schema rule is checked.
            XDocument document = XDocument.Load(reader);

            // Each broken rule is reported to ValidationEventHandler. Example: an Order whose
            // ShipTo Country is the three-letter "USA" breaks the StringExactly2 length and
            // throws. The same happens for an Order with no OrderNumber or an item whose Quantity
            // is not an integer. Validation would go on past an event by itself; the exception
            // thrown in the handler is what ends it.
            document.Validate(schemaSet, ValidationEventHandler);
        }

        /// <summary>
        /// Receives the events raised by XDocument.Validate in Validate and turns them into an
        /// exception, which unwinds out of Validate to its caller.
        /// </summary>
        private static void ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            if (System.Enum.TryParse("Error", out XmlSeverityType type))
            {
                if (type == XmlSeverityType.Error)
                {
                    // Only e.Message is copied into the new exception; e.Exception, which holds
                    // the line position, is not attached.
                    throw new XmlSchemaValidationException(e.Message);
                }
            }
        }
    }
}
