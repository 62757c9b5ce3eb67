-- BraleBex database schema (SQL Server 2000 T-SQL): hf_* tables, proc_listPage and the rows the site relies on
CREATE TABLE [dbo].[hf_members] (
	[uid] [int] IDENTITY (1, 1) NOT NULL ,
	[username] [varchar] (50) NULL ,
	[password] [varchar] (32) NULL ,
	[email] [varchar] (100) NULL ,
	[tel] [varchar] (20) NULL ,
	[avatar] [varchar] (100) NULL ,
	[usertype] [tinyint] NOT NULL DEFAULT (0) ,
	[realname] [varchar] (20) NULL ,
	[companyname] [varchar] (50) NULL ,
	[companyaddress] [varchar] (50) NULL ,
	[companytel] [varchar] (20) NULL ,
	[datecreated] [datetime] NOT NULL DEFAULT (getdate()) ,
	[lastvisit] [datetime] NOT NULL DEFAULT (getdate()) ,
	[visittimes] [int] NOT NULL DEFAULT (0) ,
	[ischecked] [bit] NOT NULL DEFAULT (0) ,
	CONSTRAINT [PK_hf_members] PRIMARY KEY ([uid])
)
GO
CREATE TABLE [dbo].[hf_agents] (
	[uid] [int] NOT NULL ,
	[realname] [varchar] (20) NULL ,
	[companyname] [varchar] (50) NULL ,
	[tel] [varchar] (20) NULL ,
	[qq] [varchar] (20) NULL ,
	[msn] [varchar] (100) NULL ,
	[email] [varchar] (100) NULL ,
	[signature] [varchar] (100) NULL ,
	[sellcount] [int] NOT NULL DEFAULT (0) ,
	[rentalcount] [int] NOT NULL DEFAULT (0) ,
	[areaid] [int] NOT NULL DEFAULT (0) ,
	[areaname] [varchar] (20) NULL ,
	[dateupdated] [datetime] NOT NULL DEFAULT (getdate()) ,
	[datecreated] [datetime] NOT NULL DEFAULT (getdate()) ,
	[score] [int] NOT NULL DEFAULT (0) ,
	[views] [int] NOT NULL DEFAULT (0) ,
	[ischecked] [bit] NOT NULL DEFAULT (0) ,
	[isauthenticated] [bit] NOT NULL DEFAULT (0) ,
	CONSTRAINT [PK_hf_agents] PRIMARY KEY ([uid])
)
GO
CREATE TABLE [dbo].[hf_brokers] (
	[uid] [int] NOT NULL ,
	[domainchar] [varchar] (20) NULL ,
	[brokername] [varchar] (50) NULL ,
	[logo] [varchar] (100) NULL ,
	[topad] [varchar] (100) NULL ,
	[includepic] [varchar] (100) NULL ,
	[address] [varchar] (50) NULL ,
	[tel] [varchar] (20) NULL ,
	[qq] [varchar] (20) NULL ,
	[email] [varchar] (100) NULL ,
	[announcement] [varchar] (500) NULL ,
	[jobinfo] [ntext] NULL ,
	[resume] [ntext] NULL ,
	[sellcount] [int] NOT NULL DEFAULT (0) ,
	[rentalcount] [int] NOT NULL DEFAULT (0) ,
	[views] [int] NOT NULL DEFAULT (0) ,
	[datecreated] [datetime] NOT NULL DEFAULT (getdate()) ,
	[dateupdated] [datetime] NOT NULL DEFAULT (getdate()) ,
	[ischecked] [bit] NOT NULL DEFAULT (0) ,
	[perioddate] [datetime] NOT NULL DEFAULT (getdate()) ,
	CONSTRAINT [PK_hf_brokers] PRIMARY KEY ([uid])
)
GO
CREATE TABLE [dbo].[hf_areas] (
	[aid] [int] IDENTITY (1, 1) NOT NULL ,
	[name] [varchar] (20) NULL ,
	[orderno] [int] NOT NULL DEFAULT (0) ,
	CONSTRAINT [PK_hf_areas] PRIMARY KEY ([aid])
)
GO
CREATE TABLE [dbo].[hf_houseclass] (
	[cid] [int] IDENTITY (1, 1) NOT NULL ,
	[name] [varchar] (20) NULL ,
	[orderno] [int] NOT NULL DEFAULT (0) ,
	CONSTRAINT [PK_hf_houseclass] PRIMARY KEY ([cid])
)
GO
CREATE TABLE [dbo].[hf_houses] (
	[hid] [int] IDENTITY (1, 1) NOT NULL ,
	[internalno] [varchar] (100) NULL ,
	[areaid] [int] NOT NULL DEFAULT (0) ,
	[areaname] [varchar] (20) NULL ,
	[zone] [varchar] (50) NULL ,
	[address] [varchar] (50) NULL ,
	[classid] [int] NOT NULL DEFAULT (0) ,
	[houseclass] [varchar] (20) NULL ,
	[totalfloor] [int] NOT NULL DEFAULT (0) ,
	[floorno] [int] NOT NULL DEFAULT (0) ,
	[roomcount] [int] NOT NULL DEFAULT (0) ,
	[hallcount] [int] NOT NULL DEFAULT (0) ,
	[toiletcount] [int] NOT NULL DEFAULT (0) ,
	[buildingarea] [int] NOT NULL DEFAULT (0) ,
	[decorate] [varchar] (20) NULL ,
	[furnishings] [varchar] (300) NULL ,
	[rentmoney] [int] NOT NULL DEFAULT (0) ,
	[sellmoney] [decimal] (18, 2) NOT NULL DEFAULT (0) ,
	[title] [varchar] (50) NULL ,
	[detail] [ntext] NULL ,
	[datecreated] [datetime] NOT NULL DEFAULT (getdate()) ,
	[dateupdated] [datetime] NOT NULL DEFAULT (getdate()) ,
	[linkman] [varchar] (20) NULL ,
	[linktel] [varchar] (20) NULL ,
	[views] [int] NOT NULL DEFAULT (0) ,
	[sourcetype] [int] NOT NULL DEFAULT (0) ,
	[uid] [int] NOT NULL DEFAULT (0) ,
	[isagent] [bit] NOT NULL DEFAULT (0) ,
	[orientation] [varchar] (10) NULL ,
	[iscommend] [bit] NOT NULL DEFAULT (0) ,
	[maplnglat] [varchar] (50) NULL ,
	[isphoto] [bit] NOT NULL DEFAULT (0) ,
	[coverphoto] [varchar] (100) NULL ,
	[videourl] [varchar] (300) NULL ,
	CONSTRAINT [PK_hf_houses] PRIMARY KEY ([hid])
)
GO
CREATE TABLE [dbo].[hf_housephotos] (
	[pid] [int] IDENTITY (1, 1) NOT NULL ,
	[fullpath] [varchar] (100) NULL ,
	[thumbfullpath] [varchar] (100) NULL ,
	[photodesc] [varchar] (50) NULL ,
	[iscover] [bit] NOT NULL DEFAULT (0) ,
	[hid] [int] NOT NULL DEFAULT (0) ,
	CONSTRAINT [PK_hf_housephotos] PRIMARY KEY ([pid])
)
GO
CREATE TABLE [dbo].[hf_requesthouses] (
	[hid] [int] IDENTITY (1, 1) NOT NULL ,
	[title] [varchar] (50) NULL ,
	[areaid] [int] NOT NULL DEFAULT (0) ,
	[areaname] [varchar] (20) NULL ,
	[classid] [int] NOT NULL DEFAULT (0) ,
	[houseclass] [varchar] (20) NULL ,
	[address] [varchar] (50) NULL ,
	[rentmoney] [int] NOT NULL DEFAULT (0) ,
	[sellmoney] [decimal] (18, 2) NOT NULL DEFAULT (0) ,
	[datecreated] [datetime] NOT NULL DEFAULT (getdate()) ,
	[dateend] [datetime] NOT NULL DEFAULT (getdate()) ,
	[detail] [ntext] NULL ,
	[linkman] [varchar] (20) NULL ,
	[linktel] [varchar] (20) NULL ,
	[uid] [int] NOT NULL DEFAULT (0) ,
	[requesttype] [int] NOT NULL DEFAULT (0) ,
	CONSTRAINT [PK_hf_requesthouses] PRIMARY KEY ([hid])
)
GO
CREATE TABLE [dbo].[hf_articlecategorys] (
	[cid] [int] IDENTITY (1, 1) NOT NULL ,
	[categoryname] [varchar] (20) NULL ,
	[shortname] [varchar] (20) NULL ,
	[parentid] [int] NOT NULL DEFAULT (0) ,
	[orderno] [int] NOT NULL DEFAULT (0) ,
	CONSTRAINT [PK_hf_articlecategorys] PRIMARY KEY ([cid])
)
GO
CREATE TABLE [dbo].[hf_articles] (
	[aid] [int] IDENTITY (1, 1) NOT NULL ,
	[cid] [int] NOT NULL DEFAULT (0) ,
	[title] [varchar] (50) NULL ,
	[fulltitle] [varchar] (100) NULL ,
	[titlecolor] [varchar] (10) NULL ,
	[titlestyle] [varchar] (20) NULL ,
	[includepicpath] [varchar] (50) NULL ,
	[isincludepic] [bit] NOT NULL DEFAULT (0) ,
	[iscommend] [bit] NOT NULL DEFAULT (0) ,
	[istop] [bit] NOT NULL DEFAULT (0) ,
	[islink] [bit] NOT NULL DEFAULT (0) ,
	[linkurl] [varchar] (100) NULL ,
	[tags] [varchar] (50) NULL ,
	[summary] [varchar] (300) NULL ,
	[author] [varchar] (50) NULL ,
	[copyfrom] [varchar] (50) NULL ,
	[content] [ntext] NULL ,
	[hits] [int] NOT NULL DEFAULT (0) ,
	[createtime] [datetime] NOT NULL DEFAULT (getdate()) ,
	[updatetime] [datetime] NOT NULL DEFAULT (getdate()) ,
	[ischecked] [bit] NOT NULL DEFAULT (0) ,
	CONSTRAINT [PK_hf_articles] PRIMARY KEY ([aid])
)
GO
CREATE TABLE [dbo].[hf_friendlinks] (
	[linkid] [int] IDENTITY (1, 1) NOT NULL ,
	[sitename] [varchar] (50) NULL ,
	[linkurl] [varchar] (200) NULL ,
	[orderno] [int] NOT NULL DEFAULT (0) ,
	[ischecked] [bit] NOT NULL DEFAULT (0) ,
	[createtime] [datetime] NOT NULL DEFAULT (getdate()) ,
	CONSTRAINT [PK_hf_friendlinks] PRIMARY KEY ([linkid])
)
GO
CREATE TABLE [dbo].[hf_flashlinks] (
	[linkid] [int] IDENTITY (1, 1) NOT NULL ,
	[title] [nvarchar] (100) NULL ,
	[linkurl] [nvarchar] (500) NULL ,
	[includepic] [nvarchar] (500) NULL ,
	[orderno] [int] NOT NULL DEFAULT (0) ,
	CONSTRAINT [PK_hf_flashlinks] PRIMARY KEY ([linkid])
)
GO
CREATE TABLE [dbo].[hf_newhouses] (
	[hid] [int] IDENTITY (1, 1) NOT NULL ,
	[housename] [varchar] (50) NULL ,
	[logo] [varchar] (100) NULL ,
	[topad] [varchar] (100) NULL ,
	[address] [varchar] (50) NULL ,
	[tel] [varchar] (50) NULL ,
	[qq] [varchar] (50) NULL ,
	[email] [varchar] (50) NULL ,
	[minprice] [int] NOT NULL DEFAULT (0) ,
	[averageprice] [int] NOT NULL DEFAULT (0) ,
	[resume] [ntext] NULL ,
	[model] [varchar] (200) NULL ,
	[housevideo] [varchar] (200) NULL ,
	[maplnglat] [varchar] (50) NULL ,
	[datecreated] [datetime] NOT NULL DEFAULT (getdate()) ,
	[dateupdated] [datetime] NOT NULL DEFAULT (getdate()) ,
	[views] [int] NOT NULL DEFAULT (0) ,
	[iscommended] [bit] NOT NULL DEFAULT (0) ,
	[opentime] [varchar] (50) NULL ,
	[housetype] [varchar] (50) NULL ,
	[decorate] [varchar] (50) NULL ,
	[developer] [varchar] (50) NULL ,
	[officehours] [varchar] (50) NULL ,
	[areaid] [int] NOT NULL DEFAULT (0) ,
	[areaname] [varchar] (20) NULL ,
	[sellstatus] [tinyint] NOT NULL DEFAULT (0) ,
	[includepic] [varchar] (100) NULL ,
	CONSTRAINT [PK_hf_newhouses] PRIMARY KEY ([hid])
)
GO
CREATE TABLE [dbo].[hf_newhousephotos] (
	[pid] [int] IDENTITY (1, 1) NOT NULL ,
	[fullpath] [varchar] (100) NULL ,
	[thumbfullpath] [varchar] (100) NULL ,
	[photodesc] [varchar] (50) NULL ,
	[phototype] [tinyint] NOT NULL DEFAULT (0) ,
	[hid] [int] NOT NULL DEFAULT (0) ,
	CONSTRAINT [PK_hf_newhousephotos] PRIMARY KEY ([pid])
)
GO
CREATE TABLE [dbo].[hf_newhouseboards] (
	[bid] [int] IDENTITY (1, 1) NOT NULL ,
	[content] [varchar] (500) NULL ,
	[nickname] [varchar] (50) NULL ,
	[ip] [varchar] (50) NULL ,
	[datecreated] [datetime] NOT NULL DEFAULT (getdate()) ,
	[reply] [varchar] (500) NULL ,
	[ischecked] [bit] NOT NULL DEFAULT (0) ,
	[tel] [varchar] (50) NULL ,
	[email] [varchar] (60) NULL ,
	[hid] [int] NOT NULL DEFAULT (0) ,
	CONSTRAINT [PK_hf_newhouseboards] PRIMARY KEY ([bid])
)
GO
CREATE PROCEDURE [dbo].[proc_listPage]
	@tblName nvarchar(200),
	@fldName nvarchar(500) = N'*',
	@pageSize int = 10,
	@page int = 1,
	@pageCount int = 0 OUTPUT,
	@Counts int = 0 OUTPUT,
	@fldSort nvarchar(200) = NULL,
	@Sort bit = 0,
	@strCondition nvarchar(1000) = NULL,
	@ID nvarchar(150),
	@Dist bit = 0
AS
SET NOCOUNT ON
DECLARE @sql nvarchar(4000), @where nvarchar(1100), @order nvarchar(500), @dir nvarchar(5), @distinct nvarchar(10)
IF @pageSize IS NULL OR @pageSize < 1 SET @pageSize = 10
IF @page IS NULL OR @page < 1 SET @page = 1
IF @fldSort IS NULL OR LTRIM(@fldSort) = N'' SET @fldSort = @ID
SET @where = N' where 1=1' + ISNULL(@strCondition, N'')
SET @dir = CASE WHEN @Sort = 1 THEN N' desc' ELSE N' asc' END
SET @order = N' order by ' + @fldSort + @dir
IF @fldSort <> @ID SET @order = @order + N', ' + @ID + @dir
SET @distinct = CASE WHEN @Dist = 1 THEN N'distinct ' ELSE N'' END
SET @sql = N'select @c = count(' + CASE WHEN @Dist = 1 THEN N'distinct ' + @ID ELSE N'*' END + N') from [' + @tblName + N']' + @where
EXEC sp_executesql @sql, N'@c int OUTPUT', @c = @Counts OUTPUT
SET @pageCount = (@Counts + @pageSize - 1) / @pageSize
IF @page = 1
	SET @sql = N'select ' + @distinct + N'top ' + CAST(@pageSize AS nvarchar(10)) + N' ' + @fldName + N' from [' + @tblName + N']' + @where + @order
ELSE
	SET @sql = N'select ' + @distinct + N'top ' + CAST(@pageSize AS nvarchar(10)) + N' ' + @fldName + N' from [' + @tblName + N']' + @where
		+ N' and ' + @ID + N' not in (select top ' + CAST((@page - 1) * @pageSize AS nvarchar(10)) + N' ' + @ID + N' from [' + @tblName + N']' + @where + @order + N')' + @order
EXEC (@sql)
SET NOCOUNT OFF
GO
SET IDENTITY_INSERT [hf_members] ON
INSERT INTO [hf_members] ([uid],[username],[password],[email],[tel],[avatar],[usertype],[realname],[companyname],[companyaddress],[companytel],[datecreated],[lastvisit],[visittimes],[ischecked]) VALUES (1, N'admin', N'7fef6171469e80d32c0559f88b377245', N'admin@localhost', N'', N'', 9, N'管理员', N'', N'', N'', getdate(), getdate(), 0, 1)
SET IDENTITY_INSERT [hf_members] OFF
GO
SET IDENTITY_INSERT [hf_areas] ON
INSERT INTO [hf_areas] ([aid],[name],[orderno]) VALUES (1, N'城东区', 2)
INSERT INTO [hf_areas] ([aid],[name],[orderno]) VALUES (2, N'城西区', 3)
INSERT INTO [hf_areas] ([aid],[name],[orderno]) VALUES (3, N'城南区', 4)
INSERT INTO [hf_areas] ([aid],[name],[orderno]) VALUES (4, N'城北区', 5)
INSERT INTO [hf_areas] ([aid],[name],[orderno]) VALUES (5, N'市区', 1)
INSERT INTO [hf_areas] ([aid],[name],[orderno]) VALUES (6, N'开发区', 6)
INSERT INTO [hf_areas] ([aid],[name],[orderno]) VALUES (7, N'高新区', 7)
INSERT INTO [hf_areas] ([aid],[name],[orderno]) VALUES (8, N'郊区', 8)
SET IDENTITY_INSERT [hf_areas] OFF
GO
SET IDENTITY_INSERT [hf_houseclass] ON
INSERT INTO [hf_houseclass] ([cid],[name],[orderno]) VALUES (1, N'住宅', 1)
INSERT INTO [hf_houseclass] ([cid],[name],[orderno]) VALUES (2, N'商住两用', 2)
INSERT INTO [hf_houseclass] ([cid],[name],[orderno]) VALUES (3, N'公寓', 3)
INSERT INTO [hf_houseclass] ([cid],[name],[orderno]) VALUES (4, N'平房', 4)
INSERT INTO [hf_houseclass] ([cid],[name],[orderno]) VALUES (5, N'商铺', 5)
INSERT INTO [hf_houseclass] ([cid],[name],[orderno]) VALUES (6, N'别墅', 6)
INSERT INTO [hf_houseclass] ([cid],[name],[orderno]) VALUES (7, N'复式楼', 7)
INSERT INTO [hf_houseclass] ([cid],[name],[orderno]) VALUES (8, N'写字楼', 8)
INSERT INTO [hf_houseclass] ([cid],[name],[orderno]) VALUES (9, N'门面房', 9)
INSERT INTO [hf_houseclass] ([cid],[name],[orderno]) VALUES (10, N'厂房', 10)
INSERT INTO [hf_houseclass] ([cid],[name],[orderno]) VALUES (11, N'仓库', 11)
INSERT INTO [hf_houseclass] ([cid],[name],[orderno]) VALUES (12, N'车库', 12)
INSERT INTO [hf_houseclass] ([cid],[name],[orderno]) VALUES (13, N'经济适用房', 13)
SET IDENTITY_INSERT [hf_houseclass] OFF
GO
SET IDENTITY_INSERT [hf_articlecategorys] ON
INSERT INTO [hf_articlecategorys] ([cid],[categoryname],[shortname],[parentid],[orderno]) VALUES (1, N'新闻中心', N'新闻', 0, 1)
INSERT INTO [hf_articlecategorys] ([cid],[categoryname],[shortname],[parentid],[orderno]) VALUES (2, N'楼市动态', N'楼市', 1, 1)
INSERT INTO [hf_articlecategorys] ([cid],[categoryname],[shortname],[parentid],[orderno]) VALUES (3, N'置业指南', N'指南', 0, 2)
INSERT INTO [hf_articlecategorys] ([cid],[categoryname],[shortname],[parentid],[orderno]) VALUES (4, N'购房指南', N'购房', 3, 1)
INSERT INTO [hf_articlecategorys] ([cid],[categoryname],[shortname],[parentid],[orderno]) VALUES (5, N'租房指南', N'租房', 3, 2)
INSERT INTO [hf_articlecategorys] ([cid],[categoryname],[shortname],[parentid],[orderno]) VALUES (6, N'政策法规', N'政策', 1, 2)
SET IDENTITY_INSERT [hf_articlecategorys] OFF
GO
