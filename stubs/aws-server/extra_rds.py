"""RDS's RevokeDBSecurityGroupIngress, which moto answers with a 500: served on moto's own DB
security groups, and rendered by moto's own serializer in the shape moto gives
AuthorizeDBSecurityGroupIngress. And CreateDBInstance's Engine taken without regard to case, as RDS
takes it (moto knows only the lower-case names RDS reports)."""
from moto.core.serialize import XFormedAttributePicker, get_serializer_class
from moto.core.utils import get_service_model
from moto.rds.exceptions import RDSClientError
from moto.rds.models import RDSBackend, rds_backends

ACCOUNT = "123456789012"


def render(result):
    """(status, xml text) of the operation's answer, or of the error when result is one."""
    operation = get_service_model("rds").operation_model("RevokeDBSecurityGroupIngress")
    serializer = get_serializer_class("rds", "query")(
        operation_model=operation, pretty_print=False, value_picker=XFormedAttributePicker())
    answer = serializer.serialize(result)
    return answer["status_code"], answer["body"]


def revoke_ingress(params, region):
    """Removes the IP range (CIDRIP) or the EC2 group (name, and owner when given) from the group."""
    try:
        group = rds_backends[ACCOUNT][region].describe_security_groups(params.get("DBSecurityGroupName"))[0]
        cidr = params.get("CIDRIP")
        if cidr:
            found = [cidr] if cidr in group._ip_ranges else []
            held = group._ip_ranges
        else:
            name, owner = params.get("EC2SecurityGroupName"), params.get("EC2SecurityGroupOwnerId")
            held = group._ec2_security_groups
            found = [sg for sg in held if sg.name == name and owner in (None, "", sg.owner_id)]
        if not found:
            raise RDSClientError("AuthorizationNotFound", "The specified authorization is not found for the DB security group.")
        held.remove(found[0])
        return render({"DBSecurityGroup": group})
    except RDSClientError as error:
        return render(error)


create_db_instance = RDSBackend.create_db_instance


def create_db_instance_any_case(backend, db_kwargs):
    db_kwargs["engine"] = (db_kwargs.get("engine") or "").lower()
    return create_db_instance(backend, db_kwargs)


RDSBackend.create_db_instance = create_db_instance_any_case

HANDLERS = {("rds", "RevokeDBSecurityGroupIngress"): revoke_ingress}
