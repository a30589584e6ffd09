/*
 * Supplies two fixed field-mapping tables, one for orders and one for shipments, as lists of
 * SSMapping rows. A caller passes the entity kind to GetFields, which sends the call to one of two
 * builders. Each builder allocates a new 55-row list, stores it in its own instance field and
 * returns that same list object. Rows are numbered 1 to 55 by LineNbr, and both tables carry the
 * identical SFieldCD at each LineNbr, so a row in one table lines up with the same-numbered row in
 * the other. What differs between the tables is the MappingRule and, where present, the AViewName
 * and AFieldCD at each position.
 */
using System.Collections.Generic;
using PX.Data;
using PX.Objects.EP;
using Autofac;
using PX.Objects.IN;
using PX.Objects.FS;
using PX.Objects.SO;
using PX.Objects.CS;
using PX.Objects.GL;
using PX.Objects.AR;
using PX.Objects.Common;
using System.Security.Cryptography;
using PX.Objects.PM;
using System.Collections;
using CommonServiceLocator;

namespace DorriDor
{
    /// <summary>
    /// Holds no configuration of its own: every table is written out in the initializers below, so
    /// changing a mapping means editing code. An instance keeps the most recently built table of
    /// each kind in a field, and a later call to the same builder overwrites that field with a new
    /// list. Nothing here locks or synchronizes. If an instance is shared across threads, one call
    /// can replace a field while another thread is still using the list it got earlier. Even then,
    /// each call returns the list it built itself, never one built by a concurrent call.
    /// </summary>
    public class SSMappingHelper
    {
        /// <summary>
        /// Reference to the list returned by the latest GetOrdersSchema call, or null if that
        /// method has not run on this instance. The method hands out this same object rather than a
        /// copy, and the object is a List&lt;SSMapping&gt; behind the IEnumerable. So rows a caller
        /// changes or adds through a cast show up in this field until the next call replaces it.
        /// </summary>
        private List<SSMapping> _orderFields;
        /// <summary>
        /// Shipment counterpart of _orderFields, written only by GetShipmentSchema. Building the
        /// order table never touches it, so the two fields are independent. Either can be null
        /// while the other is set, depending on which kinds this instance has been asked for.
        /// </summary>
        private List<SSMapping> _shipmentFields;

        /// <summary>
        /// Selects the table by an exact, case-sensitive match on actionType, and only "Order" and
        /// "Shipment" are accepted. Any other text, including "order", "Orders", an empty string or
        /// null, reaches the default branch and throws. Callers must therefore validate the value
        /// or catch the exception. Each call builds its table again and allocates 55 new SSMapping
        /// objects, so a caller that needs the table several times can keep the returned sequence
        /// instead of calling again. The sequence is already fully built when it is returned;
        /// nothing is deferred or lazily yielded.
        /// </summary>
        public IEnumerable<SSMapping> GetFields(string actionType)
        {
            // A null actionType does not raise a NullReferenceException here, because a C# switch
            // on a null string matches no case label and falls to default.
            switch (actionType)
            {
                // For example, GetFields("Order") returns 55 rows in which row 9 is a Mapping row
                // tied to the Payment Method view.
                case "Order": return GetOrdersSchema();
                // For example, GetFields("Shipment") returns rows whose EntityType is "Shipment"
                // on every row. That value comes from the initializers, not from actionType, so
                // the case label and the initializer literals must be changed together to stay
                // equal.
                case "Shipment": return GetShipmentSchema();
                // The exception is created with no message and no parameter name, so it does not
                // report which actionType value was rejected.
                default: throw new PXArgumentException();
            }
        }

        /// <summary>
        /// Builds the order table. MappingRule uses three of the four codes that
        /// SSMappingRulesAttribute declares, NA, Static and Mapping; no row here uses Empty. NA
        /// rows set only LineNbr, SFieldCD and EntityType. Most Static and Mapping rows also name
        /// an AViewName (Order, Customer, Billing Contact, Shipping Contact, Shipping Address,
        /// Stock Item, Document Details, Payment Method or Warehouse) together with an AFieldCD.
        /// Rows 13, 14, 17, 18, 19 and 21 (Mapping) and row 44 (Static) set neither, so any code
        /// reading these rows must allow AViewName and AFieldCD to be unset even when the rule is
        /// not NA.
        /// </summary>
        private IEnumerable<SSMapping> GetOrdersSchema()
        {
            // Rows appear in LineNbr order from 1 to 55 with no gaps, so a row's index in the list
            // is LineNbr minus 1; row 30, for instance, sits at index 29. Some AFieldCD values
            // repeat. Rows 3 and 4 share one code under Order, and rows 23 (Static) and 30
            // (Mapping) share one under Customer, so the same AFieldCD is paired with two
            // different SFieldCD values. The shipment table uses the same SFieldCD at every
            // LineNbr. Inserting or removing a row here without the matching change there breaks
            // that position-by-position alignment.
            _orderFields = new List<SSMapping>
            {
                new SSMapping()
                {
                    // Object initializers assign only the properties they name, so any SSMapping
                    // property left out keeps whatever default that type gives it. This table has
                    // 18 NA rows: 1, 2, 15, 16, 20, 22, 24, 29, 39 to 41, 46 and 50 to 55. The
                    // shipment table has the same NA set, except that it marks row 9 as NA where
                    // this table marks row 20.
                    LineNbr = 1,
                    MappingRule = "NA",
                    SFieldCD = "7442E29D7D53E549B78D93C46B8CDCFC",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 2,
                    MappingRule = "NA",
                    SFieldCD = "00F038BAB4ADDB915AE12580186F8E25",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 3,
                    MappingRule = "Static",
                    AViewName = "Order",
                    AFieldCD = "8BE2B3A4B86D58906DD86211CFC53058",
                    SFieldCD = "4AC987672FB7CEE5E31C7B4C9E51D083",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 4,
                    MappingRule = "Static",
                    AViewName = "Order",
                    AFieldCD = "8BE2B3A4B86D58906DD86211CFC53058",
                    SFieldCD = "60AADE17129ACE0B7877FC368B530B12",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 5,
                    MappingRule = "Static",
                    AViewName = "Order",
                    AFieldCD = "FDFD952883DB414B9542326C0C5E426B",
                    SFieldCD = "4EDF79837A34D4E860A6DF1A828281B0",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 6,
                    MappingRule = "Static",
                    AViewName = "Order",
                    AFieldCD = "B7C4D362F631343B1634139D157D813E",
                    SFieldCD = "842E725E5CA98799862CDED3F2C8EFA5",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 7,
                    MappingRule = "Static",
                    AViewName = "Order",
                    AFieldCD = "DB124B00142ADD48E4478353D8499EF7",
                    SFieldCD = "935CADF1A59D11ECE023DF31EEA3693E",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 8,
                    MappingRule = "Static",
                    AViewName = "Order",
                    AFieldCD = "DF452EF541F61009D0F568AD1887F7B8",
                    SFieldCD = "B005F2E127D122378F5FA3CD5B7AA745",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 9,
                    MappingRule = "Mapping",
                    AViewName = "Payment Method",
                    AFieldCD = "7D463DF7ECF97692A09230B6394C068B",
                    SFieldCD = "0C1B71DC9957C20AFD40B4B6F5647B2D",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 10,
                    MappingRule = "Static",
                    AViewName = "Order",
                    AFieldCD = "840E3C967B850122B1DE42290048D91D",
                    SFieldCD = "753A85E2846F934CF33C9A431539D8FA",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 11,
                    MappingRule = "Static",
                    AViewName = "Order",
                    AFieldCD = "99EE9AB3911FACF03D04C367D44CAF45",
                    SFieldCD = "B5858805E200EA4E5E8D5A325F2BCC4C",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 12,
                    MappingRule = "Static",
                    AViewName = "Order",
                    AFieldCD = "8A0BB171738C8E0D8A865776BF305373",
                    SFieldCD = "C544EF84381DCD0C2BB4C44B346BF410",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 13,
                    MappingRule = "Mapping",
                    SFieldCD = "4FAD6DB1E22FCB8A8DAE018818B7A59A",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 14,
                    MappingRule = "Mapping",
                    SFieldCD = "0DC0B016C7DDC39A497019420C796D07",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 15,
                    MappingRule = "NA",
                    SFieldCD = "FE4C30E7047BFDEEE4DE9443908C8EE3",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 16,
                    MappingRule = "NA",
                    SFieldCD = "10093929673CFAF0BE9A8908B26DFBA6",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 17,
                    MappingRule = "Mapping",
                    SFieldCD = "15840490FF7FC314F8B3B92172F12EAD",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 18,
                    MappingRule = "Mapping",
                    SFieldCD = "7645A9BE5E6D8DB3EE2AC8D1B83AF9D9",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 19,
                    MappingRule = "Mapping",
                    SFieldCD = "0D30B30429505A0FBD8C51807756D3B5",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 20,
                    MappingRule = "NA",
                    SFieldCD = "ECC15E9C77A9E99B779BD14577B6531E",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 21,
                    MappingRule = "Mapping",
                    SFieldCD = "270B24BE6C51A9609B90C274C8CF0E92",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 22,
                    MappingRule = "NA",
                    SFieldCD = "352461120E9580B8D59A201BACC175D0",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 23,
                    MappingRule = "Static",
                    AViewName = "Customer",
                    AFieldCD = "794B88458C845174E3A4600AC725CDEB",
                    SFieldCD = "9796C580D010987F64FDE2BA26195D99",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 24,
                    MappingRule = "NA",
                    SFieldCD = "97B42655900B9A0B454BA575E4F18FBE",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 25,
                    MappingRule = "Mapping",
                    AViewName = "Customer",
                    AFieldCD = "8AE77CB329667FD111ECF09EC7F5FA1E",
                    SFieldCD = "CBEDA8EA0EA85D8F9E6C32A588A8662A",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 26,
                    MappingRule = "Mapping",
                    AViewName = "Billing Contact",
                    AFieldCD = "2B1B4EDF34F9B53081A4DABDC580982A",
                    SFieldCD = "295E3835F3E177E61C02DF71AD926871",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 27,
                    MappingRule = "Mapping",
                    AViewName = "Billing Contact",
                    AFieldCD = "C1D3FA2D9AAF4F24FE2B93A44994036D",
                    SFieldCD = "69795852DE673F908C1E01A32C17CCE5",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 28,
                    MappingRule = "Mapping",
                    AViewName = "Billing Contact",
                    AFieldCD = "E7286F8132B25D42F02A56A90BBBA754",
                    SFieldCD = "04CAC47DCC823472FCEA33FEF62A2EE7",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 29,
                    MappingRule = "NA",
                    SFieldCD = "DCA3398ABF20451B75E1DAC940FB0CDD",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 30,
                    MappingRule = "Mapping",
                    AViewName = "Customer",
                    AFieldCD = "794B88458C845174E3A4600AC725CDEB",
                    SFieldCD = "8DBD11EF12BD6CE31EB19BF543B4FAB4",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 31,
                    MappingRule = "Mapping",
                    AViewName = "Shipping Contact",
                    AFieldCD = "5AF530008909210A5E37289B878DF2D0",
                    SFieldCD = "DAA9109B4E0F29409ED39AD84DCA83D3",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 32,
                    MappingRule = "Static",
                    AViewName = "Shipping Address",
                    AFieldCD = "C9829D445A5151A80448276645BF15DA",
                    SFieldCD = "82BB67DDDE5070E56BD5555D7D7E3D8D",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 33,
                    MappingRule = "Static",
                    AViewName = "Shipping Address",
                    AFieldCD = "429D18BD39A84CCA3783FFF6C8F957D0",
                    SFieldCD = "AC51EB20A0E8567C0130077EA2F3166B",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 34,
                    MappingRule = "Static",
                    AViewName = "Shipping Address",
                    AFieldCD = "BE6644DFC9DA4CF811F653943EA307F3",
                    SFieldCD = "35495AB693848083FE3ECD1C16727302",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 35,
                    MappingRule = "Static",
                    AViewName = "Shipping Address",
                    AFieldCD = "F534CC4E5B218E97281F701D9D8C30F0",
                    SFieldCD = "F7F16C6653C50CCB12B77A153519E51D",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 36,
                    MappingRule = "Static",
                    AViewName = "Shipping Address",
                    AFieldCD = "6FBE4DAC85883C726924B274362F905C",
                    SFieldCD = "E28FEA34BA6DA1380FC153DFB671BF1B",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 37,
                    MappingRule = "Static",
                    AViewName = "Shipping Address",
                    AFieldCD = "80FF94856A7E2A0866481C3C1C458B16",
                    SFieldCD = "C477CD6DAD84956E0702CF3E093550AA",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 38,
                    MappingRule = "Mapping",
                    AViewName = "Shipping Contact",
                    AFieldCD = "241A8AEC8BB5BF73FC5E93A3A129BC36",
                    SFieldCD = "66A8BF7A5AB66AE738B74439399CFD21",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 39,
                    MappingRule = "NA",
                    SFieldCD = "6EE3C74F3451993FBBF2D1DA91ADC575",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 40,
                    MappingRule = "NA",
                    SFieldCD = "4CEAEF50849BE3C41B40EE8E7633620A",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 41,
                    MappingRule = "NA",
                    SFieldCD = "0CEB2207A49ECDB14F834016C42F39A6",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 42,
                    MappingRule = "Static",
                    AViewName = "Stock Item",
                    AFieldCD = "D11FC586C05FDFD7D2225341239B3A69",
                    SFieldCD = "977094A7CB229F5190025CA577DF9601",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 43,
                    MappingRule = "Mapping",
                    AViewName = "Stock Item",
                    AFieldCD = "BAEA96B69637DA833B1D4322CEA20CF1",
                    SFieldCD = "4807D1A8FA3012A94E6D77C47C8775D6",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 44,
                    MappingRule = "Static",
                    SFieldCD = "EB9A08DEC4E981CDE0BAB201791C31C2",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 45,
                    MappingRule = "Mapping",
                    AViewName = "Document Details",
                    AFieldCD = "0FDAE0220D7871D7A1D4135CBA3BDCD2",
                    SFieldCD = "10E221B09BBE72D14B7637FCA2A0B540",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 46,
                    MappingRule = "NA",
                    SFieldCD = "65496D867CB6C416D861B2C3B3887A69",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 47,
                    MappingRule = "Static",
                    AViewName = "Document Details",
                    AFieldCD = "45AAC77F740011FD8F00158693985821",
                    SFieldCD = "73F31FAFBDF5ED08C8FBEBE2D866DCFB",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 48,
                    MappingRule = "Mapping",
                    AViewName = "Document Details",
                    AFieldCD = "3BAF74E6F87E27D54D78EFDD814CE5D8",
                    SFieldCD = "6EFC4F5CCAEBAA6BF16AC95B6B869A48",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 49,
                    MappingRule = "Mapping",
                    AViewName = "Warehouse",
                    AFieldCD = "1D459FD86D1A6305171D9612C42644DB",
                    SFieldCD = "4F77DA3D67E404333B524FBC1B89DB4C",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 50,
                    MappingRule = "NA",
                    SFieldCD = "D423DDAD947F1CDFF30046751326F9F9",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 51,
                    MappingRule = "NA",
                    SFieldCD = "A44F7EFA46DD84E2EE9A33FADD6448EA",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 52,
                    MappingRule = "NA",
                    SFieldCD = "94306D2C29F8569D6A28F5E5E033F410",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 53,
                    MappingRule = "NA",
                    SFieldCD = "242D9A44C4E474D63153059154FC46F3",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 54,
                    MappingRule = "NA",
                    SFieldCD = "C1043917803F3BECD3813DF1F4478816",
                    EntityType = "Order",
                },
                new SSMapping()
                {
                    LineNbr = 55,
                    MappingRule = "NA",
                    SFieldCD = "66102E0EF140F830947CBF98C7FCE01A",
                    EntityType = "Order",
                }
            };
            // The returned list and _orderFields are the same object until the next call assigns a
            // new list. A reference a caller kept from an earlier call is not refreshed by that
            // later call and keeps its old rows.
            return _orderFields;
        }
        /// <summary>
        /// Builds the shipment table with the same 55 LineNbr positions and SFieldCD values as the
        /// order table, but with its own rules and source fields. Where the order table points at
        /// the Order view (rows 3 to 8, 10 to 12) or at Customer for row 23, this table points at
        /// Shipment. Rows 25 to 28, 30 and 31 all use Shipping Contact, where the order table
        /// spreads them across Customer, Billing Contact and Shipping Contact. Compared with the
        /// order table, row 9 is NA, row 20 is Mapping under Warehouse, rows 32 and 33 are Mapping,
        /// row 38 is Static, row 44 is Mapping, and row 49 is Static under Stock Item instead of
        /// Mapping under Warehouse.
        /// </summary>
        private IEnumerable<SSMapping> GetShipmentSchema()
        {
            // Here the rows with no AViewName are the Mapping rows 13, 14, 17, 18, 19, 21 and 44,
            // plus every NA row. Every Static row names a view, unlike row 44 of the order table.
            // Some AFieldCD values are shared between rows: rows 3 and 4 under Shipment, rows 25
            // and 30 and rows 26 and 31 under Shipping Contact, and rows 27 (Mapping) and 38
            // (Static), also under Shipping Contact. A change to one of these codes therefore
            // affects both positions that use it.
            _shipmentFields = new List<SSMapping> {
                new SSMapping()
                {
                    // As in the order table, LineNbr runs from 1 to 55 in list order, so index
                    // equals LineNbr minus 1. EntityType is the literal "Shipment" on every row,
                    // the same string GetFields switches on, and no row mixes in "Order".
                    LineNbr = 1,
                    MappingRule = "NA",
                    SFieldCD = "7442E29D7D53E549B78D93C46B8CDCFC",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  2,
                    MappingRule = "NA",
                    SFieldCD = "00F038BAB4ADDB915AE12580186F8E25",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  3,
                    MappingRule = "Static",
                    AViewName = "Shipment",
                    AFieldCD = "76E23D0C963AB1EFF861F2D53DEA60E0",
                    SFieldCD = "4AC987672FB7CEE5E31C7B4C9E51D083",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  4,
                    MappingRule = "Static",
                    AViewName = "Shipment",
                    AFieldCD = "76E23D0C963AB1EFF861F2D53DEA60E0",
                    SFieldCD = "60AADE17129ACE0B7877FC368B530B12",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  5,
                    MappingRule = "Static",
                    AViewName = "Shipment",
                    AFieldCD = "F9525FAE6A044B8F99CBCCDB5167FC2D",
                    SFieldCD = "4EDF79837A34D4E860A6DF1A828281B0",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  6,
                    MappingRule = "Static",
                    AViewName = "Shipment",
                    AFieldCD = "00E94E812CE19FE8CB65DFB96686AD1E",
                    SFieldCD = "842E725E5CA98799862CDED3F2C8EFA5",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  7,
                    MappingRule = "Static",
                    AViewName = "Shipment",
                    AFieldCD = "CADFD42762FE331CB3F8936582249BC6",
                    SFieldCD = "935CADF1A59D11ECE023DF31EEA3693E",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  8,
                    MappingRule = "Static",
                    AViewName = "Shipment",
                    AFieldCD = "64439D8A9251350EC28F926A375AC000",
                    SFieldCD = "B005F2E127D122378F5FA3CD5B7AA745",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  9,
                    MappingRule = "NA",
                    SFieldCD = "0C1B71DC9957C20AFD40B4B6F5647B2D",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  10,
                    MappingRule = "Static",
                    AViewName = "Shipment",
                    AFieldCD = "A54852779A2FB35BB9B5EDE75ABE5105",
                    SFieldCD = "753A85E2846F934CF33C9A431539D8FA",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  11,
                    MappingRule = "Static",
                    AViewName = "Shipment",
                    AFieldCD = "1EAFDC9DBBD75F4D8A35BFEED7884A60",
                    SFieldCD = "B5858805E200EA4E5E8D5A325F2BCC4C",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  12,
                    MappingRule = "Static",
                    AViewName = "Shipment",
                    AFieldCD = "FB0E27A39710DA688D06309B994B1805",
                    SFieldCD = "C544EF84381DCD0C2BB4C44B346BF410",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  13,
                    MappingRule = "Mapping",
                    SFieldCD = "4FAD6DB1E22FCB8A8DAE018818B7A59A",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  14,
                    MappingRule = "Mapping",
                    SFieldCD = "0DC0B016C7DDC39A497019420C796D07",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  15,
                    MappingRule = "NA",
                    SFieldCD = "FE4C30E7047BFDEEE4DE9443908C8EE3",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  16,
                    MappingRule = "NA",
                    SFieldCD = "10093929673CFAF0BE9A8908B26DFBA6",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  17,
                    MappingRule = "Mapping",
                    SFieldCD = "15840490FF7FC314F8B3B92172F12EAD",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  18,
                    MappingRule = "Mapping",
                    SFieldCD = "7645A9BE5E6D8DB3EE2AC8D1B83AF9D9",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  19,
                    MappingRule = "Mapping",
                    SFieldCD = "0D30B30429505A0FBD8C51807756D3B5",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  20,
                    MappingRule = "Mapping",
                    AViewName = "Warehouse",
                    AFieldCD = "1D480A24EC635850B1E60C9D45E8AC1D",
                    SFieldCD = "ECC15E9C77A9E99B779BD14577B6531E",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  21,
                    MappingRule = "Mapping",
                    SFieldCD = "270B24BE6C51A9609B90C274C8CF0E92",
                    EntityType = "Shipment"
                },
                new SSMapping()
                {
                    LineNbr =  22,
                    MappingRule = "NA",
                    SFieldCD = "352461120E9580B8D59A201BACC175D0",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  23,
                    MappingRule = "Static",
                    AViewName = "Shipment",
                    AFieldCD = "F7C4F5BE2817AA3CAE8EE17B70185D6D",
                    SFieldCD = "9796C580D010987F64FDE2BA26195D99",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  24,
                    MappingRule = "NA",
                    SFieldCD = "97B42655900B9A0B454BA575E4F18FBE",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  25,
                    MappingRule = "Mapping",
                    AViewName = "Shipping Contact",
                    AFieldCD = "D097808AB5C70B69748D27354377E4C3",
                    SFieldCD = "CBEDA8EA0EA85D8F9E6C32A588A8662A",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  26,
                    MappingRule = "Mapping",
                    AViewName = "Shipping Contact",
                    AFieldCD = "D531DC8242CF18DD5E930FF29DC67FDF",
                    SFieldCD = "295E3835F3E177E61C02DF71AD926871",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  27,
                    MappingRule = "Mapping",
                    AViewName = "Shipping Contact",
                    AFieldCD = "C0FA7825B55D4BE5917F7189F87EE158",
                    SFieldCD = "69795852DE673F908C1E01A32C17CCE5",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  28,
                    MappingRule = "Mapping",
                    AViewName = "Shipping Contact",
                    AFieldCD = "A08E73499F065BF9F506C03960F86F40",
                    SFieldCD = "04CAC47DCC823472FCEA33FEF62A2EE7",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  29,
                    MappingRule = "NA",
                    SFieldCD = "DCA3398ABF20451B75E1DAC940FB0CDD",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  30,
                    MappingRule = "Mapping",
                    AViewName = "Shipping Contact",
                    AFieldCD = "D097808AB5C70B69748D27354377E4C3",
                    SFieldCD = "8DBD11EF12BD6CE31EB19BF543B4FAB4",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  31,
                    MappingRule = "Mapping",
                    AViewName = "Shipping Contact",
                    AFieldCD = "D531DC8242CF18DD5E930FF29DC67FDF",
                    SFieldCD = "DAA9109B4E0F29409ED39AD84DCA83D3",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  32,
                    MappingRule = "Mapping",
                    AViewName = "Shipping Address",
                    AFieldCD = "3BBAAB720833EC3FAE2BFF0C48D418A6",
                    SFieldCD = "82BB67DDDE5070E56BD5555D7D7E3D8D",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  33,
                    MappingRule = "Mapping",
                    AViewName = "Shipping Address",
                    AFieldCD = "2F8BB0BCDD8B93C9C1F43C9D7BADEE54",
                    SFieldCD = "AC51EB20A0E8567C0130077EA2F3166B",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  34,
                    MappingRule = "Static",
                    AViewName = "Shipping Address",
                    AFieldCD = "DEE2EBFEAF1169398EA02758726F96F4",
                    SFieldCD = "35495AB693848083FE3ECD1C16727302",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  35,
                    MappingRule = "Static",
                    AViewName = "Shipping Address",
                    AFieldCD = "44489254F7768CDC3503FB8EF5D47AAC",
                    SFieldCD = "F7F16C6653C50CCB12B77A153519E51D",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  36,
                    MappingRule = "Static",
                    AViewName = "Shipping Address",
                    AFieldCD = "03AEAAD5B3B06969B754FE62D66FD8A3",
                    SFieldCD = "E28FEA34BA6DA1380FC153DFB671BF1B",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  37,
                    MappingRule = "Static",
                    AViewName = "Shipping Address",
                    AFieldCD = "6A2FF04731C2638D813E5A65373EF724",
                    SFieldCD = "C477CD6DAD84956E0702CF3E093550AA",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  38,
                    MappingRule = "Static",
                    AViewName = "Shipping Contact",
                    AFieldCD = "C0FA7825B55D4BE5917F7189F87EE158",
                    SFieldCD = "66A8BF7A5AB66AE738B74439399CFD21",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  39,
                    MappingRule = "NA",
                    SFieldCD = "6EE3C74F3451993FBBF2D1DA91ADC575",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  40,
                    MappingRule = "NA",
                    SFieldCD = "4CEAEF50849BE3C41B40EE8E7633620A",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  41,
                    MappingRule = "NA",
                    SFieldCD = "0CEB2207A49ECDB14F834016C42F39A6",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  42,
                    MappingRule = "Static",
                    AViewName = "Stock Item",
                    AFieldCD = "DA0105CC7DEADA93D80F555CC4477FB0",
                    SFieldCD = "977094A7CB229F5190025CA577DF9601",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  43,
                    MappingRule = "Mapping",
                    AViewName = "Stock Item",
                    AFieldCD = "EF9DD8B340D7C833B66298C6F424FE65",
                    SFieldCD = "4807D1A8FA3012A94E6D77C47C8775D6",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  44,
                    MappingRule = "Mapping",
                    SFieldCD = "EB9A08DEC4E981CDE0BAB201791C31C2",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  45,
                    MappingRule = "Mapping",
                    AViewName = "Document Details",
                    AFieldCD = "DD78C71006AC104E475B09C9D3EF8F20",
                    SFieldCD = "10E221B09BBE72D14B7637FCA2A0B540",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  46,
                    MappingRule = "NA",
                    SFieldCD = "65496D867CB6C416D861B2C3B3887A69",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  47,
                    MappingRule = "Static",
                    AViewName = "Document Details",
                    AFieldCD = "8CC6B7AD33F5DA360E88DC5253D699EB",
                    SFieldCD = "73F31FAFBDF5ED08C8FBEBE2D866DCFB",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  48,
                    MappingRule = "Mapping",
                    AViewName = "Document Details",
                    AFieldCD = "C46E9A2D97CE55188453C3661A70FC26",
                    SFieldCD = "6EFC4F5CCAEBAA6BF16AC95B6B869A48",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  49,
                    MappingRule = "Static",
                    AViewName = "Stock Item",
                    AFieldCD = "6D16770A2B603EC2FE7604AA4C618D44",
                    SFieldCD = "4F77DA3D67E404333B524FBC1B89DB4C",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  50,
                    MappingRule = "NA",
                    SFieldCD = "D423DDAD947F1CDFF30046751326F9F9",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  51,
                    MappingRule = "NA",
                    SFieldCD = "A44F7EFA46DD84E2EE9A33FADD6448EA",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  52,
                    MappingRule = "NA",
                    SFieldCD = "94306D2C29F8569D6A28F5E5E033F410",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  53,
                    MappingRule = "NA",
                    SFieldCD = "242D9A44C4E474D63153059154FC46F3",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  54,
                    MappingRule = "NA",
                    SFieldCD = "C1043917803F3BECD3813DF1F4478816",
                    EntityType = "Shipment",
                },
                new SSMapping()
                {
                    LineNbr =  55,
                    MappingRule = "NA",
                    SFieldCD = "66102E0EF140F830947CBF98C7FCE01A",
                    EntityType = "Shipment",
                },
            };
            // Each call gives _shipmentFields a brand-new list. Rows from two calls are therefore
            // distinct objects even when their values match, and no row object is ever shared with
            // the order table.
            return _shipmentFields;
        }
    }
}
