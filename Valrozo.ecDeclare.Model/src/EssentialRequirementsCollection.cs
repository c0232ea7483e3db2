/*
 * Holds the essential requirements as a read-only list, each entry pairing a GUID-format
 * identifier string with a dotted section number. The public constructor always fills the
 * collection from CreateList, so every new instance starts with the same entries in the same
 * order. No outside caller can build one with other contents. Clone uses the private constructor
 * instead, passing a list of cloned elements, so the copy shares no element objects with its
 * source. Items cannot be added, removed or replaced through this type after construction.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;

namespace Valrozo.ecDeclare.Model
{             
    /// <summary>
    /// Deriving from ReadOnlyCollection means the add, remove and indexer-set paths reached through
    /// IList throw NotSupportedException. The contents are fixed by whichever list the base
    /// constructor receives.
    /// </summary>
    public class EssentialRequirementsCollection : ReadOnlyCollection<EssentialRequirement>
    {                            
        /// <summary>
        /// CreateList builds a fresh list on every call, so two collections made this way never
        /// share EssentialRequirement instances, even though their contents match entry for entry.
        /// </summary>
        public EssentialRequirementsCollection() : 
            base(CreateList())
        {                                      
        }

        /// <summary>
        /// Private, so that only Clone can supply its own list. The list is wrapped, not copied, so
        /// whoever passes it must not keep changing it.
        /// </summary>
        private EssentialRequirementsCollection(IList<EssentialRequirement> list) :
            base(list)
        {
        }

        private static IList<EssentialRequirement> CreateList()
        {
            // Typed as IList to match the base constructor's parameter. The concrete List created
            // here is the object the ReadOnlyCollection ends up wrapping.
            IList<EssentialRequirement> list = new List<EssentialRequirement>()
            {
                new EssentialRequirement("9C7100E7-51E4-4389-AD6C-916B61C01BCE","1.1.2"),
                new EssentialRequirement("35D8EB64-A915-44a1-8C4E-A12C1400CB80","1.1.3"),
                new EssentialRequirement("CEB6ACC0-517C-4737-97A9-545E21BC9E35","1.1.4"),
                new EssentialRequirement("C15DECF5-4699-4354-9798-EB0EF20D961C","1.1.5"),
                new EssentialRequirement("49B0E023-C2B3-44f5-924F-CB9B32D10B26","1.1.6"),
                new EssentialRequirement("9A8B48C6-69B3-4cf3-BDB6-788A6BE51FDD","1.1.7"),
                new EssentialRequirement("B45456F8-1EDE-4791-9D5C-44C51D3EA8A0","1.1.8"),
                new EssentialRequirement("E171563E-7574-4963-BB2B-B8A743A220F1","1.2.1"),
                new EssentialRequirement("50FE7F2F-24EB-421f-9C30-CE6871C2D7E3","1.2.2"),
                new EssentialRequirement("6B0366B8-14CE-429f-B373-E47543F16268","1.2.3"),
                new EssentialRequirement("e635997c-f07e-4b65-b4da-b09b28a9d596","1.2.4.1"),
                new EssentialRequirement("af78f69c-63e9-40e1-9f9d-90bec81c72ea","1.2.4.2"),
                new EssentialRequirement("0036b678-8f58-4e7c-9320-4e5a6c77847b","1.2.4.3"),
                new EssentialRequirement("e2cdd6a0-8bca-4084-aee0-bb651e9dd844","1.2.4.4"),
                new EssentialRequirement("6142fd20-aced-4440-83e2-c6dd0f2db57d","1.2.5"),
                new EssentialRequirement("59bea1ca-ed3a-47b4-a376-2ad39a797653","1.2.6"),
                new EssentialRequirement("cd5e86f3-01c8-4cf8-8833-f8bfaa79b6d6","1.3.1"),
                new EssentialRequirement("3a820ea1-feb3-42cd-ac39-b975a75e8340","1.3.2"),
                new EssentialRequirement("f46f8f47-8261-49bc-9d7c-80ae9d7e40c3","1.3.3"),
                new EssentialRequirement("e3db88c5-b60c-4d60-bf9d-13f42f6a51a9","1.3.4"),
                new EssentialRequirement("6c748603-76de-4bc7-8d01-e581fcd953fe","1.3.5"),
                new EssentialRequirement("41595c85-bf14-48ac-ab38-5423ddda61ee","1.3.6"),
                new EssentialRequirement("4f67b9c1-d36c-4981-87d2-b9d92ae2c7c6","1.3.7"),
                new EssentialRequirement("def8a1d0-d5d5-4b56-9d96-f33e5f90825e","1.3.8"),
                new EssentialRequirement("151722fc-a9eb-49d0-82a8-fed7cf5e6792","1.3.8.1"),
                new EssentialRequirement("ad6c5355-696e-451c-b78f-e5e8e257f595","1.3.8.2"),
                new EssentialRequirement("a45176fb-cf1f-4326-b2cf-d8e78d874e36","1.3.9"),
                new EssentialRequirement("78d35ce8-6d5d-4e9f-84ef-0a03a3ca162c","1.4.1"),
                new EssentialRequirement("2f1bc9c5-5847-4f3f-baa0-a4785333b225","1.4.2.1"),
                new EssentialRequirement("66e04a88-bdf8-434e-9d50-ba49ea5ec4f8","1.4.2.2"),
                new EssentialRequirement("388b8835-5b9a-4c84-a824-50acf11a9f71","1.4.2.3"),
                new EssentialRequirement("da90cb9d-b66f-4fbc-bad8-d8cd8ac55a77","1.4.3"),
                new EssentialRequirement("351cc3a9-d025-47a8-87be-76cb8a95a961","1.5.1"),
                new EssentialRequirement("3d1d3eb9-94b5-4c81-84a4-d86683dd3fb5","1.5.2"),
                new EssentialRequirement("457fa12d-c276-46a3-a38d-6914c8427eb7","1.5.3"),
                new EssentialRequirement("4a202fbf-b71b-4e29-ae2c-ac22d317d06f","1.5.4"),
                new EssentialRequirement("334a78af-cbf9-4a13-875a-d68455a0207e","1.5.5"),
                new EssentialRequirement("12ad7572-dfb8-45b5-8bd9-1cc4970ed0ca","1.5.6"),
                new EssentialRequirement("8558f741-5844-4fd2-8010-c11ec6b12bc8","1.5.7"),
                new EssentialRequirement("89260597-ced9-4dfd-b8db-74599c0aa21d","1.5.8"),
                new EssentialRequirement("07fae82d-13fe-488a-aac3-68da67cd5377","1.5.9"),
                new EssentialRequirement("992b5f8b-01ca-4918-93ed-14c450f7f504","1.5.10"),
                new EssentialRequirement("146258e4-e6b4-42a2-9020-c01ded13677f","1.5.11"),
                new EssentialRequirement("4a2424b8-9f75-428b-9f8d-5825bdd76716","1.5.12"),
                new EssentialRequirement("7635667c-f05d-4272-9e63-09b96009a7cc","1.5.13"),
                new EssentialRequirement("fb01885b-4adf-4e01-8aa1-69e2982df93f","1.5.14"),
                new EssentialRequirement("62b643eb-ebaf-42c5-b5a2-84a4cbd93054","1.5.15"),
                new EssentialRequirement("de782c6f-1e29-41fd-961a-eb196ec4cb03","1.5.16"),
                new EssentialRequirement("7003cd9a-7f76-48b3-b087-8b64f2433def","1.6.1"),
                new EssentialRequirement("d26446ff-0ee0-48ec-9c8d-8e5ce6d9ee65","1.6.2"),
                new EssentialRequirement("bde66006-2e75-4ef2-a6cf-059be6741b29","1.6.3"),
                new EssentialRequirement("db5596fe-17d3-4f22-8774-7202161bbaea","1.6.4"),
                new EssentialRequirement("cfc7df01-c96c-44f9-9fe5-ae52a805bda6","1.6.5"),
                new EssentialRequirement("c71f8bee-f1f8-4f6d-8b0c-3f72079ffabb","1.7.1"),
                new EssentialRequirement("49cc4338-6ccf-4cef-8633-c225e2858ea8","1.7.1.1"),
                new EssentialRequirement("8d3c3d5b-b92f-4fee-a40b-bf7c2555e1d2","1.7.1.2"),
                new EssentialRequirement("2a5b4f56-3102-47ed-b3c8-0db8d71a7474","1.7.2"),
                new EssentialRequirement("b1f8b2dd-664e-4f03-90bf-8f98e655dd0a","1.7.3"),
                new EssentialRequirement("8079d929-d614-484b-9f1c-aeb8ab4ffe05","1.7.4"),
                new EssentialRequirement("5228c892-65bb-44c9-adfd-1739092baac9","1.7.4.1"),
                new EssentialRequirement("80437006-8924-4a12-9136-b662deca0c78","1.7.4.2"),
                new EssentialRequirement("ae9ef776-adcb-47da-8080-2b629985ca23","1.7.4.3"),
                new EssentialRequirement("f51310b3-d592-4d8f-bd0d-e331b5a1439e","2.1.1"),
                new EssentialRequirement("bec6b7bb-72f8-485f-906b-1cd3026dc75b","2.1.2"),
                new EssentialRequirement("b3a59688-c484-4b81-b032-ca59590049d8","2.2.1"),
                new EssentialRequirement("c5a07f49-28f9-4d68-b61b-188b0b9fa74e","2.2.1.1"),
                new EssentialRequirement("e983bb9d-62da-43bc-b4b4-02738166c180","2.2.2.1"),
                new EssentialRequirement("bac1e74d-8fd4-4f70-b229-36730bf3551f","2.2.2.2"),
                new EssentialRequirement("f32930b4-f6d0-443a-8fe2-fe3cf0bf36aa","2.3"),
                new EssentialRequirement("c79366eb-5b0d-4846-866f-0a7ebb17c0e9","3.2.1"),
                new EssentialRequirement("141fbee8-8da7-4b30-bd6d-ec555a030e3b","3.2.2"),
                new EssentialRequirement("c25d099f-1555-402c-9f7f-9bf053e678b2","3.2.3"),
                new EssentialRequirement("8243d3cf-e58f-4151-9f94-65d34977317c","3.3"),
                new EssentialRequirement("ae65614c-eebc-4736-84ce-8b72cdcfaae8","3.3.1"),
                new EssentialRequirement("1b3b1386-8608-4d6f-b464-c1694ed6bfbd","3.3.2"),
                new EssentialRequirement("57811784-d9f7-48b2-aa18-9dc0fe9bdcc2","3.3.3"),
                new EssentialRequirement("713f45c4-93e0-43c5-ab41-49ba72b5a4f1","3.3.4"),
                new EssentialRequirement("687159c6-3121-41a0-8413-e6c9c70541bb","3.3.5"),
                new EssentialRequirement("26ab83a3-c9c2-412d-998a-e9eeaf21fb3b","3.4.1"),
                new EssentialRequirement("3923efcd-d51c-4ddf-8333-dd990c10e4e9","3.4.2"),
                new EssentialRequirement("18b95ee7-6aae-46fc-916b-da06b570d92e","3.4.3"),
                new EssentialRequirement("1106e3f7-6cc1-49f5-b9e9-f5c6905a5f77","3.4.4"),
                new EssentialRequirement("f6152cb2-3dc1-400e-9aad-643ac7540bc6","3.4.5"),
                new EssentialRequirement("23ba555a-61b9-4462-9ed2-2f6a990bb4e1","3.4.6"),
                new EssentialRequirement("fa6aad92-3dbf-40d0-baa0-39620a1488df","3.4.7"),
                new EssentialRequirement("c30e5f2c-27ac-4305-88e9-a11b95d50c93","3.5.1"),
                new EssentialRequirement("c593a68f-48cc-498c-a569-2c853e105338","3.5.2"),
                new EssentialRequirement("ab642911-2c05-4b5f-93cd-f854c7bf5aaf","3.5.3"),
                new EssentialRequirement("cad9c006-406b-49df-a863-7305e091d130","3.6.1"),
                new EssentialRequirement("7b517c05-d9b0-4c19-8882-c0ddff113fb5","3.6.2"),
                new EssentialRequirement("6f976494-eed5-4aec-9f3e-46e4cc012a04","3.6.3.1"),
                new EssentialRequirement("39ac437b-114e-419e-ac82-bd1b50740517","3.6.3.2"),
                new EssentialRequirement("f8088bf5-fcad-4c1d-9e8c-2547f0b32c91","4.1.2.1"),
                new EssentialRequirement("f367b6b1-3aa4-4c3b-948d-f3f30646a4b3","4.1.2.2"),
                new EssentialRequirement("bec46faf-02bd-4e6a-bd65-11d169fa0929","4.1.2.3"),
                new EssentialRequirement("5359496e-4619-4773-8149-d3f5fe5d59ac","4.1.2.4"),
                new EssentialRequirement("d61e216b-ae65-4536-bc04-d39770226e34","4.1.2.5"),
                new EssentialRequirement("81d4cab2-cfb3-4455-a51a-eb97120bff06","4.1.2.6"),
                new EssentialRequirement("eff3133f-eb7e-4cb0-aa3c-3ff8c5a37f95","4.1.2.7"),
                new EssentialRequirement("9f72d8cf-f854-43e9-8461-4cb943087698","4.1.2.8.1"),
                new EssentialRequirement("7a43bef0-1c70-4f89-aa32-918b7e1a4610","4.1.2.8.2"),
                new EssentialRequirement("605051ce-3939-4380-90e3-f668ab40a17a","4.1.2.8.3"),
                new EssentialRequirement("ee296b18-7d18-4642-80c1-f44f144319fc","4.1.2.8.4"),
                new EssentialRequirement("af27bede-d66b-4aa8-9235-2f0f3377eedb","4.1.2.8.5"),
                new EssentialRequirement("4581589c-8220-411b-b00e-55252c4f8771","4.1.3"),
                new EssentialRequirement("68f8a506-8aa1-4e58-acb6-98a16e8c907f","4.2.1"),
                new EssentialRequirement("f3125169-138d-498c-b958-7ee599bc6aec","4.2.2"),
                new EssentialRequirement("373243d3-7258-4983-bb19-0dc72e756e51","4.2.3"),
                new EssentialRequirement("f543e99e-aa5a-4765-ae18-870221cb6c91","4.3.1"),
                new EssentialRequirement("435ef25c-e0fb-4b5d-b033-31ad6494fd7e","4.3.2"),
                new EssentialRequirement("842c05ff-b896-4678-82bf-5b17ce10bf04","4.3.3"),
                new EssentialRequirement("8cb88fdd-c467-4348-9a28-ea7918876b3a","4.4.1"),
                new EssentialRequirement("07cc46ed-7db8-48db-a484-ab6ace4290ed","4.4.2"),
                new EssentialRequirement("080afabb-d90c-47cd-aa91-e0a034cff515","5.1"),
                new EssentialRequirement("24df6a37-1621-46a2-aed4-e61016d23a8a","5.2"),
                new EssentialRequirement("3d137852-956a-4f70-ae4b-c1db41db7cc4","5.3"),
                new EssentialRequirement("5d5ecd68-b4a2-4a81-8c08-9bb5a6b38b14","5.4"),
                new EssentialRequirement("82c5dbb1-dcd2-4217-aea0-8af644a93b5e","5.5"),
                new EssentialRequirement("306a323a-21bc-4169-a9f3-38e4f11fa7ef","5.6"),
                new EssentialRequirement("5d1e1e7b-e029-4bc5-8727-6bb3d4143ff2","6.1.1"),
                new EssentialRequirement("b7c8b3f9-e1c0-4fa4-96bb-12682686a39b","6.1.2"),
                new EssentialRequirement("2f046205-9c5e-4305-8883-e3bdbf0ec28d","6.2"),
                new EssentialRequirement("081b78fd-5857-4d82-94a5-41c2851b47e1","6.3.1"),
                new EssentialRequirement("dc518e7c-7d73-4cd5-847a-68e91213c060","6.3.2"),
                new EssentialRequirement("0aff7ef4-0573-4891-ab02-668ad4f47aaa","6.3.3"),
                new EssentialRequirement("8065be46-e51a-4285-8a31-f9e43d1b6452","6.4.1"),
                new EssentialRequirement("886348f6-d44c-4f7f-b881-94be41a92137","6.4.2"),
                new EssentialRequirement("e61027ee-80e0-4759-847a-4a2b64177044","6.4.3"),
                new EssentialRequirement("df8b5de5-3dc7-4487-b294-18ca75ec84f2","6.5")
            };

            // Ownership passes to the caller here. The public constructor hands this list straight
            // to the base class, and no other reference to it remains.
            return list;
        }

        /// <summary>
        /// Copies at the element level: each EssentialRequirement is replaced by the result of its
        /// own Clone, in the same order. The new collection wraps that result. CreateList is not
        /// called, so the copy carries what each element's Clone returns rather than freshly
        /// created default entries.
        /// </summary>
        public EssentialRequirementsCollection Clone()
        {
            // Items is the wrapped list. ToList evaluates the Select at once, so every element is
            // cloned before the new collection exists, and an exception from any element's Clone
            // aborts the whole copy.
            var list = Items.Select(e => e.Clone()).ToList();

            // Goes through the private constructor so the cloned list is used as is instead of
            // being replaced by CreateList's entries.
            return new EssentialRequirementsCollection(list);
        }        
    }
}
