-- Schema of the back end (PostgreSQL dialect). Functions stand for the Oracle stored procedures: their
-- arguments are the procedures' parameters (p_ prefix) and their result rows the returned cursor.

create table tb_datasync_log (
    task_name     varchar(100),
    last_upd_time bigint,
    start_time    timestamp,
    end_time      timestamp,
    rcd_count     bigint,
    task_desc     varchar(200)
);

create table tb_taltelio_file (
    file_id       bigint primary key,
    folder_id     bigint,
    singlereceipt varchar(50),
    pdf_path      varchar(500),
    swf_path      varchar(500),
    file_name     varchar(200),
    file_ext      int,
    file_abst     varchar(2000),
    file_author   varchar(100),
    keyw          varchar(200),
    file_crt_date timestamp,
    file_version  varchar(50),
    file_size     varchar(50),
    down_amount   numeric default 0,
    dest_obj      bigint,
    biz_obj       bigint,
    secret_lvl    varchar(20),
    lang_type     varchar(20),
    file_type     varchar(50),
    save_path     varchar(500),
    user_id       varchar(50),
    team_id       bigint,
    status        int default 1,
    create_time   timestamp default now(),
    upd_time      timestamp default now()
);

-- ---------------------------------------------------------------------------------------------------
-- DataSyncService: what the two file indexers read through sp_getnewxmkdata.
-- update_time is the row's last change as a yyyyMMddHHmmssffff number; the names sit beside their ids.
alter table tb_taltelio_file
    add column update_time   bigint,
    add column team_name     varchar(200),
    add column biz_obj_name  varchar(200),
    add column dest_obj_name varchar(200);

-- The files changed after p_updatetime, oldest first, one page of p_pagesize; p_records counts them all.
-- The indexers store every column but file_ext and update_time as text in non-null Lucene fields: '' for null.
create or replace function sp_getnewxmkdata(p_sortfield varchar, p_sortrule varchar, p_curpage int, p_pagesize int,
                                            p_updatetime bigint)
returns table(p_records bigint, file_id varchar, file_name varchar, file_ext int, file_abst varchar, file_author varchar,
              keyw varchar, file_crt_date varchar, file_version varchar, file_size varchar, down_amount varchar,
              dest_obj varchar, biz_obj varchar, secret_lvl varchar, lang_type varchar, file_type varchar,
              save_path varchar, user_id varchar, team_id varchar, create_time varchar, upd_time varchar,
              update_time bigint, team_name varchar, biz_obj_name varchar, dest_obj_name varchar)
language sql as $$
    select count(*) over (), f.file_id::varchar, coalesce(f.file_name, ''), f.file_ext, coalesce(f.file_abst, ''),
           coalesce(f.file_author, ''), coalesce(f.keyw, ''),
           coalesce(to_char(f.file_crt_date, 'YYYY-MM-DD HH24:MI:SS'), ''), coalesce(f.file_version, ''),
           coalesce(f.file_size, ''), coalesce(f.down_amount::varchar, ''), coalesce(f.dest_obj::varchar, ''),
           coalesce(f.biz_obj::varchar, ''), coalesce(f.secret_lvl, ''), coalesce(f.lang_type, ''),
           coalesce(f.file_type, ''), coalesce(f.save_path, ''), coalesce(f.user_id, ''),
           coalesce(f.team_id::varchar, ''), coalesce(to_char(f.create_time, 'YYYY-MM-DD HH24:MI:SS'), ''),
           coalesce(to_char(f.upd_time, 'YYYY-MM-DD HH24:MI:SS'), ''), f.update_time, coalesce(f.team_name, ''),
           coalesce(f.biz_obj_name, ''), coalesce(f.dest_obj_name, '')
    from tb_taltelio_file f
    where f.update_time > p_updatetime
    order by f.update_time, f.file_id
    limit p_pagesize offset (p_curpage - 1) * p_pagesize
$$;

-- ---------------------------------------------------------------------------------------------------
-- Back end web service: the wsId -> stored procedures map that ProcData reads through
-- sp_getwsprocinfos (rows of one wsId in sn order; proc_type 0 Model, 1 PageList, 2 List, 3 NonQuery).
create table tb_ws_proc (
    ws_id     varchar(100),
    sn        int default 0,
    proc_name varchar(100),
    proc_type int,
    para_key  varchar(100),
    db_conn   varchar(100),
    list_name varchar(200)
);

create or replace function sp_getwsprocinfos()
returns table(ws_id varchar, proc_name varchar, proc_type int, para_key varchar, db_conn varchar, list_name varchar)
language sql as $$
    select ws_id, proc_name, proc_type, para_key, db_conn, list_name from tb_ws_proc order by ws_id, sn
$$;

-- ---------------------------------------------------------------------------------------------------
-- BatchImport target tree: TB_Tree_ObjectInfo's table and BATTARGETTREE, the valid objects as
-- obj_ID, obj_Name, p_obj_ID (a root has p_obj_ID 0).
create table tb_tree_object (
    objectid       int primary key,
    objectname     varchar(200),
    pobjectid      int default 0,
    objecttype     int,
    objecttypedesc varchar(100),
    sn             int default 0,
    isvalid        boolean default true,
    createtime     varchar(30),
    updatetime     varchar(30)
);

create or replace function sp_battargettree()
returns table("obj_ID" int, "obj_Name" varchar, "p_obj_ID" int)
language sql as $$
    select objectid, objectname, pobjectid from tb_tree_object where isvalid order by sn, objectid
$$;

insert into tb_ws_proc (ws_id, proc_name, proc_type, db_conn) values ('BATTARGETTREE', 'sp_battargettree', 2, 'BelraroDbConn');
