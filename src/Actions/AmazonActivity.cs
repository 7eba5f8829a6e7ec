/*
 * Names activities as lowercase identifiers grouped by service, with no attributes or explicit
 * values.
 */
namespace BelveNex.Plugins.Amazon.Actions
{
    /// <summary>
    /// Values are implicit and follow declaration order, and the region directives have no effect
    /// on them. create_session is 0, get_files is 2 and get_lists is 15, so inserting or moving a
    /// member renumbers every member after it.
    /// </summary>
    public enum AmazonActivity
    {

        /* Session Activities*/

        create_session,
        end_session,

/* S3 Activities */
#region S3 Activities

        get_files,
        download_file,
        upload_file,
        delete_file,
        checkin,
        checkout,
        discard_checkout,
        copy_file,
        move_file,

        get_folders,
        create_folder,
        delete_folder,
        rename_folder,

#endregion

/* SDB Activities */
#region SDB Activities

        get_lists,
        create_list,
        delete_list,
        update_list,
        describe_list,

        get_listitems,
        add_listitem,
        remove_listitem,
        update_listitem,

        get_attachments,
        add_attachment,
        download_attachment,
        delete_attachment,
#endregion

        get_sites,
        create_site,
        delete_site,
        update_site,

        get_groups,
        get_users,
        create_group,
        delete_group,
        update_group,
        add_user,
        remove_user,

        get_roles,
        create_role,
        delete_role,
        update_role,
        add_to_role,
        remove_from_role,
}
}
