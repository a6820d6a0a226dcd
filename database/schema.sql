-- Tables that the parts' working jobs read and write (T-SQL, batches split by GO).
-- 002 MonitorAndroid
CREATE TABLE cuentas (
    fecha datetime NULL,
    enviadosr bit NULL
)
GO
CREATE TABLE detallescuentas (
    hora datetime NULL,
    enviadosr bit NULL
)
GO
CREATE TABLE registro_enlacesrm (
    activo bit NULL
)
GO
