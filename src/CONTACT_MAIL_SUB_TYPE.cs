/// <summary>
/// Byte-sized kind of a contact mail request: all, one, or removing one.
/// </summary>
public enum CONTACT_MAIL_SUB_TYPE : byte {
    CONTACT_ALL = 0,
    CONTACT_SINGLE = 1,
    REMOVE_SINGLE = 2,
}
