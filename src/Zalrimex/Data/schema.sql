-- Una tabla por entidad (Zalrimex.Core.Classes): columnas = propiedades escalares, llave = [Key]
CREATE TABLE IF NOT EXISTS Spartan_User (
    Id_User serial PRIMARY KEY,
    Name text,
    Username text,
    Password text
);

CREATE TABLE IF NOT EXISTS Spartan_Bitacora_SQL (
    Folio serial PRIMARY KEY,
    Object_Id integer,
    Key_Value integer,
    Type_Sql text,
    Stored_Procedure text,
    Json text,
    Success boolean,
    Error text,
    Usuario text,
    Fecha timestamp
);

CREATE TABLE IF NOT EXISTS Bancos (
    Clave serial PRIMARY KEY,
    Nombre text,
    Nombre_Completo text,
    Codigo text
);

CREATE TABLE IF NOT EXISTS Antiguedad_Ejercicios (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS areas_Empresas (
    Clave serial PRIMARY KEY,
    Nombre text
);

CREATE TABLE IF NOT EXISTS Aseguradoras (
    Folio serial PRIMARY KEY,
    Nombre text
);

CREATE TABLE IF NOT EXISTS Bebidas (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Calificacion (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Calorias (
    Clave serial PRIMARY KEY,
    Cantidad text
);

CREATE TABLE IF NOT EXISTS Campos_para_Validar_Indicadores (
    Clave serial PRIMARY KEY,
    Nombre text
);

CREATE TABLE IF NOT EXISTS Cantidad_Comidas (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Cantidad_fraccion_platillos (
    Folio serial PRIMARY KEY,
    Cantidad text
);

CREATE TABLE IF NOT EXISTS Caracteristicas_platillo (
    Folio serial PRIMARY KEY,
    Caracteristicas text
);

CREATE TABLE IF NOT EXISTS Clasificacion_Ingredientes (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Configuracion_del_Paciente (
    Folio serial PRIMARY KEY,
    Fecha_de_Registro timestamp,
    Hora_de_Registro text,
    Usuario_Registrado integer,
    Rol text,
    Token text,
    Android text,
    iOS text,
    Permite_notificaciones_por_email text,
    Permite_notificaciones_push text
);

CREATE TABLE IF NOT EXISTS Configuracion_de_Indicadores (
    Folio serial PRIMARY KEY,
    Nombre text,
    Indicador integer,
    Valida_sexo text,
    Valida_edad text,
    Operador_Limite_Inferior integer,
    Campo_Limite_Inferior integer,
    Operador_Limite_Superior integer,
    Campo_Limite_Superior integer
);

CREATE TABLE IF NOT EXISTS Operadores (
    Clave serial PRIMARY KEY,
    Operador text
);

CREATE TABLE IF NOT EXISTS Indicadores_Consultas (
    Clave serial PRIMARY KEY,
    Nombre text
);

CREATE TABLE IF NOT EXISTS Dashboard_Status (
    Status_Id smallserial PRIMARY KEY,
    Description text
);

CREATE TABLE IF NOT EXISTS Detalle_Antecedentes_Familiares (
    Folio serial PRIMARY KEY,
    Enfermedad integer,
    Parentesco integer
);

CREATE TABLE IF NOT EXISTS Parentesco (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Padecimientos (
    Clave serial PRIMARY KEY,
    Descripcion text,
    Categoria_para_Platillos integer,
    Visible_para_el_Paciente text,
    Aplica_a_Pediatria text
);

CREATE TABLE IF NOT EXISTS Categorias_de_platillos (
    Folio serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Detalle_Antecedentes_No_Patologicos (
    Folio serial PRIMARY KEY,
    Sustancia integer,
    Frecuencia integer,
    Cantidad text
);

CREATE TABLE IF NOT EXISTS Sustancias (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Frecuencia_Sustancias (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Detalle_Caracteristicas_Ingrediente (
    Folio serial PRIMARY KEY,
    Caracteristica_combo text,
    Descripcion_texto text
);

CREATE TABLE IF NOT EXISTS Detalle_Codigos_de_Referencia_Vendedores (
    Folio serial PRIMARY KEY,
    Porcentaje_de_descuento text,
    Fecha_inicio_vigencia timestamp,
    Fecha_fin_vigencia timestamp,
    Cantidad_maxima_de_referenciados text,
    Codigo_para_referenciados text,
    Autorizado text,
    Usuario_que_autoriza integer,
    Fecha_de_autorizacion timestamp,
    Hora_de_autorizacion text,
    Estatus integer
);

CREATE TABLE IF NOT EXISTS Estatus (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Detalle_Codigos_Referidos (
    Folio serial PRIMARY KEY,
    Suscripcion integer,
    Porcentaje_de_descuento text,
    Fecha_inicio_vigencia timestamp,
    Fecha_fin_vigencia timestamp,
    Cantidad_maxima_de_referenciados text,
    Codigo_para_Referenciados text,
    Autorizado text,
    Usuario_que_autoriza integer,
    Fecha_de_autorizacion timestamp,
    Hora_de_autorizacion text,
    Estatus integer
);

CREATE TABLE IF NOT EXISTS Planes_de_Suscripcion (
    Folio serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Detalle_Contactos_Empresa (
    Folio serial PRIMARY KEY,
    Nombre_completo text,
    Correo text,
    Telefono text,
    Contacto_Principal text,
    Area integer,
    Acceso_al_Sistema text,
    Nombre_de_usuario text,
    Recibe_Alertas text,
    Estatus integer,
    Folio_Usuario integer,
    Contrasena text
);

CREATE TABLE IF NOT EXISTS Detalle_Contratos_Empresa (
    Folio serial PRIMARY KEY,
    Suscripcion integer,
    Tipo_de_Contrato integer,
    Documento integer,
    Fecha_de_Firma_de_Contrato timestamp
);

CREATE TABLE IF NOT EXISTS Tipos_de_Contrato (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS ZalrimexFile (
    File_Id serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Detalle_de_Maximos_por_Semana_de_Suscripcion (
    Folio serial PRIMARY KEY,
    Semana_de_inicio_maximo_del_Plan integer,
    Semana_fin_maxima_del_Plan integer,
    Fecha_maxima_para_iniciar_el_Plan timestamp,
    Fecha_maxima_fin_del_Plan timestamp,
    Periodo text
);

CREATE TABLE IF NOT EXISTS Semanas (
    Clave serial PRIMARY KEY,
    Ano text,
    Semana text,
    Fecha_inicio timestamp,
    Fecha_fin timestamp,
    Mes_inicio text,
    Mes_fin text
);

CREATE TABLE IF NOT EXISTS Detalle_Ejercicios_Rutinas (
    Folio serial PRIMARY KEY,
    Orden_de_realizacion text,
    Secuencia text,
    Enfoque_del_Ejercicio integer,
    Ejercicio integer,
    Cantidad_de_series text,
    Cantidad_de_repeticiones text,
    Descanso_en_segundos text
);

CREATE TABLE IF NOT EXISTS Tipo_de_Enfoque_del_Ejercicio (
    Folio serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Ejercicios (
    Clave serial PRIMARY KEY,
    Fecha_de_Registro timestamp,
    Hora_de_Registro text,
    Usuario_que_Registra integer,
    Nombre_del_Ejercicio text,
    Descripcion_del_Ejercicio text,
    Imagen integer,
    Video integer,
    Enfoque_del_Ejercicio integer,
    Estatus integer
);

CREATE TABLE IF NOT EXISTS Detalle_Especialistas_Pacientes (
    Folio serial PRIMARY KEY,
    Especialista integer,
    Especialidad integer,
    Fecha_inicio timestamp,
    Fecha_fin timestamp,
    Cantidad_consultas text,
    Principal text,
    Estatus integer
);

CREATE TABLE IF NOT EXISTS Estatus_Paciente (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Especialidades (
    Clave serial PRIMARY KEY,
    Especialidad text,
    Profesion integer,
    Estatus integer,
    Imagen integer
);

CREATE TABLE IF NOT EXISTS Profesiones (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Detalle_Examenes_Laboratorio (
    Folio serial PRIMARY KEY,
    Indicador integer,
    Resultado text,
    Unidad text,
    Intervalo_de_Referencia text,
    Fecha_de_Resultado timestamp,
    Estatus_Indicador text
);

CREATE TABLE IF NOT EXISTS Indicadores_Laboratorio (
    Folio serial PRIMARY KEY,
    Indicador text,
    Unidad_de_Medida text,
    Limite_inferior text,
    Limite_superior text
);

CREATE TABLE IF NOT EXISTS Detalle_Facturacion_Especialistas (
    Folio serial PRIMARY KEY,
    Fecha_de_Registro timestamp,
    Folio_Factura text,
    Periodo_Facturado text,
    Cantidad text,
    Archivo_XML integer,
    Archivo_PDF integer,
    Estatus text,
    Fecha_programada_de_Pago timestamp,
    Pagada text,
    Fecha_de_pago timestamp
);

CREATE TABLE IF NOT EXISTS Detalle_Facturacion_Vendedores (
    Folio serial PRIMARY KEY,
    Fecha_de_Registro timestamp,
    Folio_Factura text,
    Periodo_Facturado text,
    Cantidad text,
    Archivo_XML integer,
    Archivo_PDF integer,
    Estatus integer,
    Fecha_programada_de_Pago timestamp,
    Pagada text,
    Fecha_de_Pago timestamp
);

CREATE TABLE IF NOT EXISTS Estatus_Facturas (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Detalle_Frecuencia_Notificaciones (
    Folio serial PRIMARY KEY,
    Frecuencia integer,
    Dia integer,
    Hora text
);

CREATE TABLE IF NOT EXISTS Tipo_Dia_Notificacion (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Tipo_Frecuencia_Notificacion (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Detalle_Laboratorios_Clinicos (
    Folio serial PRIMARY KEY,
    Numero_de_Empleado_Titular text,
    Nombre_Completo text,
    Familiar_del_Empleado text,
    Numero_de_Empleado_Beneficiario text,
    Indicador integer,
    Resultado text,
    Unidad text,
    Intervalo_de_referencia text,
    Fecha_de_Resultado timestamp,
    Estatus_Indicador text
);

CREATE TABLE IF NOT EXISTS Detalle_Notificaciones_Paciente (
    Folio serial PRIMARY KEY,
    Funcionalidad integer
);

CREATE TABLE IF NOT EXISTS Funcionalidades_para_Notificacion (
    Folio serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Detalle_Pagos_Empresa (
    Folio serial PRIMARY KEY,
    Suscripcion integer,
    Concepto_de_Pago text,
    Fecha_de_Suscripcion timestamp,
    Numero_de_Pago text,
    De_Total_de_Pagos text,
    Fecha_Limite_de_Pago timestamp,
    Recordatorio_dias text,
    Forma_de_Pago integer,
    Fecha_de_Pago timestamp,
    Estatus integer,
    Cantidad text
);

CREATE TABLE IF NOT EXISTS Formas_de_Pago (
    Clave serial PRIMARY KEY,
    Nombre text
);

CREATE TABLE IF NOT EXISTS Estatus_de_Pago (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Detalle_Pagos_Especialistas (
    Folio serial PRIMARY KEY,
    Plan_de_Suscripcion integer,
    Concepto_de_Pago text,
    Fecha_Limite_de_Pago timestamp,
    Recordatorio_dias text,
    Forma_de_Pago integer,
    Fecha_de_Pago timestamp,
    Estatus integer,
    Fecha_de_Suscripcion timestamp,
    Numero_de_Pago text,
    De_Total_de_Pagos text
);

CREATE TABLE IF NOT EXISTS Planes_de_Suscripcion_Especialistas (
    Folio serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Detalle_Pagos_Paciente (
    Folio serial PRIMARY KEY,
    Suscripcion integer,
    Concepto_de_Pago text,
    Fecha_de_Suscripcion timestamp,
    Numero_de_Pago text,
    De_Total_de_Pagos text,
    Fecha_Limite_de_Pago timestamp,
    Recordatorio_dias text,
    Forma_de_Pago integer,
    Fecha_de_Pago timestamp,
    Estatus integer
);

CREATE TABLE IF NOT EXISTS Detalle_pantalla_Gallanix (
    Folio serial PRIMARY KEY,
    Archivo integer,
    Campo text
);

CREATE TABLE IF NOT EXISTS Detalle_Planes_Alimenticios (
    Folio serial PRIMARY KEY,
    Tiempo_de_Comida integer,
    Numero_de_Dia integer,
    Fecha timestamp,
    Platillo integer,
    Modificado text
);

CREATE TABLE IF NOT EXISTS Platillos (
    Folio serial PRIMARY KEY,
    Fecha_de_Registro timestamp,
    Hora_de_Registro text,
    Usuario_que_Registra integer,
    Nombre_de_Platillo text,
    Imagen integer,
    Tipo_de_comida integer,
    Calificacion text,
    Modo_de_Preparacion text
);

CREATE TABLE IF NOT EXISTS Tipo_de_comida_platillos (
    Folio serial PRIMARY KEY,
    Tipo_de_comida text
);

CREATE TABLE IF NOT EXISTS Tiempos_de_Comida (
    Folio serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Dias_de_la_semana (
    Clave serial PRIMARY KEY,
    Texto text,
    Dia text
);

CREATE TABLE IF NOT EXISTS Detalle_Planes_de_Rutinas (
    Folio serial PRIMARY KEY,
    Numero_de_Dia integer,
    Fecha timestamp,
    Orden_de_Realizacion text,
    Secuencia_del_Ejercicio text,
    Enfoque_del_Ejercicio integer,
    Ejercicio integer,
    Realizado text
);

CREATE TABLE IF NOT EXISTS Detalle_Platillos (
    Folio serial PRIMARY KEY,
    Cantidad text,
    Unidad text,
    Ingrediente integer,
    Unidad_SMAE text,
    Porciones text,
    Texto_para_mostrar text
);

CREATE TABLE IF NOT EXISTS Ingredientes (
    Clave serial PRIMARY KEY,
    Es_un_ingrediente_de_SMAE text,
    Clasificacion integer,
    Subgrupo integer,
    Nombre_Ingrediente text,
    Ingrediente text,
    Imagen integer,
    Cantidad_sugerida text,
    Cantidad_Sugerida_Decimal text,
    Unidad integer,
    Peso_bruto_redondeado_g text,
    Peso_neto_g text,
    Estatus integer
);

CREATE TABLE IF NOT EXISTS Subgrupos_Ingredientes (
    Folio serial PRIMARY KEY,
    Nombre text,
    Clasificacion integer
);

CREATE TABLE IF NOT EXISTS Estatus_Ingredientes (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Unidades_de_Medida (
    Folio serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Detalle_Preferencia_Bebidas (
    Folio serial PRIMARY KEY,
    Bebida integer,
    Cantidad integer
);

CREATE TABLE IF NOT EXISTS Rango_Consumo_Bebidas (
    Clave serial PRIMARY KEY,
    Es_agua text,
    Cantidad text,
    Unidad_de_Medida text,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Detalle_Registro_Beneficiarios_Empresa (
    Folio serial PRIMARY KEY,
    Numero_de_Empleado_Titular text,
    Numero_de_Empleado text,
    Usuario integer,
    Activo text,
    Suscripcion integer,
    Estatus integer
);

CREATE TABLE IF NOT EXISTS Detalle_Resultados_Consultas (
    Folio serial PRIMARY KEY,
    Fecha_de_Consulta timestamp,
    Indicador integer,
    Resultado text,
    Interpretacion text,
    IMC text,
    IMC_Pediatria text
);

CREATE TABLE IF NOT EXISTS Pacientes (
    Folio serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Detalle_Secuencia_de_Ejercicios (
    Folio serial PRIMARY KEY,
    Orden_del_Ejercicio integer,
    Tipo_de_Ejercicio integer,
    Enfoque integer,
    Secuencia_del_Ejercicio text
);

CREATE TABLE IF NOT EXISTS Tipo_de_Ejercicio_Rutina (
    Folio serial PRIMARY KEY,
    Descripcion text,
    Tipo_de_Rutina text,
    Nombre_para_Secuencia text
);

CREATE TABLE IF NOT EXISTS Secuencia_de_Ejercicios_en_Rutinas (
    Folio serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Detalle_Sucursales_Proveedores (
    Folio serial PRIMARY KEY,
    Tipo_de_Sucursal integer,
    Email text,
    Telefono text,
    Calle text,
    Numero_exterior text,
    Numero_interior text,
    Colonia text,
    C_P_ text,
    Ciudad text,
    Estado text,
    Pais text
);

CREATE TABLE IF NOT EXISTS Tipo_de_Sucursal (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Detalle_Suscripciones_Paciente (
    Folio serial PRIMARY KEY,
    Suscripcion integer,
    Fecha_de_inicio timestamp,
    Fecha_fin timestamp,
    Nombre_de_la_Suscripcion text,
    Costo text,
    Estatus integer,
    Semana_de_inicio integer
);

CREATE TABLE IF NOT EXISTS Estatus_de_Suscripcion (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Detalle_Terapia_Hormonal (
    Folio serial PRIMARY KEY,
    Nombre text,
    Dosis text
);

CREATE TABLE IF NOT EXISTS Dificultad_de_platillos (
    Clave serial PRIMARY KEY,
    Categoria text
);

CREATE TABLE IF NOT EXISTS Duracion_Ejercicio (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Rutinas (
    Folio serial PRIMARY KEY,
    Fecha_de_Registro timestamp,
    Hora_de_Registro text,
    Usuario_que_Registra integer,
    Tipo_de_Rutina integer,
    Nivel_de_dificultad integer,
    Sexo integer,
    Nombre_de_la_Rutina text,
    Descripcion text,
    Instrucciones text,
    Equipamiento text,
    Equipamiento_alterno text,
    Estatus integer
);

CREATE TABLE IF NOT EXISTS Sexo (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Nivel_de_dificultad (
    Folio serial PRIMARY KEY,
    Dificultad text,
    Imagen integer
);

CREATE TABLE IF NOT EXISTS Enfermedades (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Equipamiento_para_Ejercicios (
    Folio serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Estado (
    Clave serial PRIMARY KEY,
    Nombre_del_Estado text,
    Folio_Pais integer
);

CREATE TABLE IF NOT EXISTS Pais (
    Clave serial PRIMARY KEY,
    Nombre_del_Pais text,
    Abreviatura text,
    Codigo text
);

CREATE TABLE IF NOT EXISTS Estado_Civil (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Estado_de_Animo (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Estatus_Actividades_Evento (
    Folio serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Estatus_de_Codigos_de_Descuento (
    Folio serial PRIMARY KEY,
    Nombre text
);

CREATE TABLE IF NOT EXISTS Estatus_Eventos (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Estatus_Llamadas (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Estatus_Padecimiento (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Estatus_Plan_de_Rutinas (
    Folio serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Estatus_por_Suscripcion (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Estatus_Reservaciones_Actividad (
    Folio serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Estatus_Workflow_Especialistas (
    Clave serial PRIMARY KEY,
    Estatus text
);

CREATE TABLE IF NOT EXISTS Frecuencia_de_pago_Especialistas (
    Clave serial PRIMARY KEY,
    Nombre text
);

CREATE TABLE IF NOT EXISTS Frecuencia_Ejercicio (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Genero_Ejercicios (
    Folio serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Identificaciones_Oficiales (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Indicadores_de_Salud (
    Folio serial PRIMARY KEY,
    Nombre text,
    Indicador integer,
    Sexo integer,
    Edad_minima text,
    Edad_maxima text,
    Limite_bajo text,
    Limite_normal text,
    Limite_alto text,
    Limite_muy_alto text,
    Limite_extra_alto text
);

CREATE TABLE IF NOT EXISTS Interpretacion_Calorias (
    Folio serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Interpretacion_consumo_de_agua (
    Folio serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Interpretacion_corporal (
    Folio serial PRIMARY KEY,
    Nombre text,
    Descripcion text,
    Sexo integer,
    Limite_inferior text,
    Limite_superior text
);

CREATE TABLE IF NOT EXISTS Interpretacion_de_porcentaje_de_grasa_corporal (
    Folio serial PRIMARY KEY,
    Nombre text,
    Descripcion text,
    Sexo integer,
    Limite_inferior_Edad text,
    Limite_superior_Edad text,
    Limite_inferior text,
    Limite_superior text
);

CREATE TABLE IF NOT EXISTS Interpretacion_IMC (
    Folio serial PRIMARY KEY,
    Nombre text,
    Descripcion text,
    Limite_inferior text,
    Limite_superior text
);

CREATE TABLE IF NOT EXISTS Interpretacion_indice_cintura__cadera (
    Folio serial PRIMARY KEY,
    Nombre text,
    Descripcion text,
    Sexo integer,
    Punto_de_corte text
);

CREATE TABLE IF NOT EXISTS Marca (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Meses (
    Clave serial PRIMARY KEY,
    Nombre text,
    Cantidad_de_dias text
);

CREATE TABLE IF NOT EXISTS Metodos_de_Pago_Paciente (
    Folio serial PRIMARY KEY,
    Fecha_de_Registro timestamp,
    Hora_de_Registro text,
    Usuario_que_Registra integer,
    Paciente integer
);

CREATE TABLE IF NOT EXISTS Motivos (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS MR_Padecimientos (
    Folio serial PRIMARY KEY,
    Padecimiento integer
);

CREATE TABLE IF NOT EXISTS MS_Beneficiarios_Suscripcion (
    Folio serial PRIMARY KEY,
    Beneficiario integer
);

CREATE TABLE IF NOT EXISTS Tipo_Paciente (
    Clave serial PRIMARY KEY,
    Descripcion text,
    Clave_Rol text
);

CREATE TABLE IF NOT EXISTS MS_Calorias (
    Folio serial PRIMARY KEY,
    Calorias integer
);

CREATE TABLE IF NOT EXISTS MS_Campos_por_Funcionalidad (
    Folio serial PRIMARY KEY,
    Campo integer
);

CREATE TABLE IF NOT EXISTS Nombre_del_campo_en_MS (
    Clave serial PRIMARY KEY,
    Descripcion text,
    Nombre_Fisico_del_Campo text,
    Nombre_Fisico_de_la_Tabla text
);

CREATE TABLE IF NOT EXISTS MS_Caracteristicas_Platillo (
    Folio serial PRIMARY KEY,
    Caracteristicas integer
);

CREATE TABLE IF NOT EXISTS MS_Dificultad_Ejercicios (
    Folio serial PRIMARY KEY,
    Nivel_de_Dificultad integer
);

CREATE TABLE IF NOT EXISTS MS_Dificultad_Platillos (
    Folio serial PRIMARY KEY,
    Dificultad integer,
    Platillo integer
);

CREATE TABLE IF NOT EXISTS MS_Equipamiento_para_Ejercicios (
    Folio serial PRIMARY KEY,
    Equipamento integer
);

CREATE TABLE IF NOT EXISTS MS_Musculos (
    Folio serial PRIMARY KEY,
    Musculo integer
);

CREATE TABLE IF NOT EXISTS Musculos (
    Folio serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS MS_Padecimientos (
    Folio serial PRIMARY KEY,
    Categoria integer
);

CREATE TABLE IF NOT EXISTS MS_Roles_de_Usuario_Notificacion (
    Folio serial PRIMARY KEY,
    Nombre_del_Campo integer
);

CREATE TABLE IF NOT EXISTS MS_Semanas_Planes (
    Folio serial PRIMARY KEY,
    Semanas integer
);

CREATE TABLE IF NOT EXISTS Semanas_Planes (
    Folio serial PRIMARY KEY,
    Semana text,
    Semanas_del_mes text
);

CREATE TABLE IF NOT EXISTS MS_Suscripciones_Codigos_Referidos_Especialista (
    Folio serial PRIMARY KEY,
    Plan_de_Suscripcion integer
);

CREATE TABLE IF NOT EXISTS MS_Uso_del_Ejercicio (
    Folio serial PRIMARY KEY,
    Uso_del_Ejercicio integer
);

CREATE TABLE IF NOT EXISTS Nivel_de_Intensidad (
    Folio serial PRIMARY KEY,
    Intensidad text
);

CREATE TABLE IF NOT EXISTS Nivel_de_Satisfaccion (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Objetivos (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Pantalla_Gallanix (
    Folio serial PRIMARY KEY,
    Campo text
);

CREATE TABLE IF NOT EXISTS Parentescos_Empleados (
    Folio serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Periodo_del_dia (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Preferencias_Entrecomidas (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Preferencias_Grasas (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Preferencias_Preparacion (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Preferencias_Sal (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Presentacion (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Rangos_de_Pediatria_para_Platillos (
    Folio serial PRIMARY KEY,
    Nombre_del_Rango text,
    Edad_minima text,
    Edad_maxima text,
    Categoria_del_Platillo integer,
    Padecimiento integer
);

CREATE TABLE IF NOT EXISTS Rango_de_Horas (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Redes_sociales (
    Clave serial PRIMARY KEY,
    Descripcion text,
    Direccion_URL text
);

CREATE TABLE IF NOT EXISTS Regimenes_Fiscales (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Registro (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Registro_en_Evento (
    Folio serial PRIMARY KEY,
    Fecha_de_Registro timestamp,
    Hora_de_Registro text,
    Usuario_que_Registra integer,
    Empresa integer,
    Evento integer,
    Actividades integer,
    Lugares_disponibles integer,
    Descripcion text,
    Fecha_inicio_del_Evento timestamp,
    Fecha_fin_del_Evento timestamp,
    Lugar text,
    Numero_de_Empleado text,
    Familiar_del_Empleado text,
    Nombre_Completo text,
    Parentesco_con_el_Empleado integer,
    Sexo integer,
    Edad text,
    Estatus_de_la_Reservacion integer
);

CREATE TABLE IF NOT EXISTS Detalle_Horarios_Actividad (
    Folio serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Eventos (
    Folio serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Actividades_del_Evento (
    Folio serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Empresas (
    Folio serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Respuesta_Logica (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Resultados_de_Revision (
    Folio serial PRIMARY KEY,
    Nombre text
);

CREATE TABLE IF NOT EXISTS Resultados_IMC (
    Folio serial PRIMARY KEY,
    Fecha timestamp,
    IMC text,
    Estatus text
);

CREATE TABLE IF NOT EXISTS Roles_para_Notificar (
    Folio serial PRIMARY KEY,
    Rol integer
);

CREATE TABLE IF NOT EXISTS Seleccion_de_Rangos (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Solicitud_de_Soporte (
    Folio serial PRIMARY KEY,
    Fecha_de_Registro timestamp,
    Hora_de_Registro text,
    Usuario_que_Registra integer,
    Tipo_de_Incidencia integer,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Tipos_de_Incidencias (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Suplementos (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Telefonos_de_Asistencia (
    Folio serial PRIMARY KEY,
    Telefono text,
    Departamento text,
    Icono integer,
    Empresa integer
);

CREATE TABLE IF NOT EXISTS Template_Dashboard_Detail (
    Detail_Id serial PRIMARY KEY,
    Row_Number text,
    Columns text
);

CREATE TABLE IF NOT EXISTS Template_Dashboard_Editor (
    Template_Id serial PRIMARY KEY,
    Description text,
    Template_Image_Thumbnail integer
);

CREATE TABLE IF NOT EXISTS Tiempo_Padecimiento (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Tipos_de_Actividades (
    Folio serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Tipos_de_Descuento (
    Clave serial PRIMARY KEY,
    Nombre text
);

CREATE TABLE IF NOT EXISTS Tipos_de_Empresa (
    Clave serial PRIMARY KEY,
    Descripcion text,
    Clave_Rol text
);

CREATE TABLE IF NOT EXISTS Tipos_de_Especialistas (
    Clave serial PRIMARY KEY,
    Descripcion text,
    Clave_Rol text
);

CREATE TABLE IF NOT EXISTS Tipos_de_Usuarios_para_Promociones (
    Clave serial PRIMARY KEY,
    Descripcion text,
    Clave_Rol text
);

CREATE TABLE IF NOT EXISTS Tipos_de_Vendedor (
    Clave serial PRIMARY KEY,
    Descripcion text,
    Clave_Rol text
);

CREATE TABLE IF NOT EXISTS Tipo_de_Accion_Notificacion (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Tipo_de_Dieta (
    Clave serial PRIMARY KEY,
    Descripcion text,
    Categoria_para_Platillos integer
);

CREATE TABLE IF NOT EXISTS Tipo_de_Notificacion (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Tipo_de_proveedor (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Tipo_de_Recordatorio_Notificacion (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Tipo_de_Registro (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Tipo_de_Rutina (
    Folio serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Tipo_de_Tarjeta (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Tipo_de_Vigencia (
    Clave serial PRIMARY KEY,
    Vigencia text
);

CREATE TABLE IF NOT EXISTS Tipo_Ejercicio (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Tipo_Modificacion_Alimentos (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Tipo_Workflow_Especialistas (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS Titulos_Personales (
    Clave serial PRIMARY KEY,
    Descripcion text
);

CREATE TABLE IF NOT EXISTS TTUsuarios (
    IdUsuario serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Ubicaciones_Eventos_Empresa (
    Folio serial PRIMARY KEY,
    Fecha_de_Registro timestamp,
    Hora_de_Registro text,
    Usuario_que_Registra integer,
    Nombre text,
    Descripcion text,
    Cupo text,
    Ubicacion_externa integer,
    Nombre_del_Lugar text,
    Empresa integer,
    Estatus integer
);

CREATE TABLE IF NOT EXISTS Business_Rule_Creation (
    Key_Business_Rule_Creation serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Menu_Orientation (
    System_Menu_Orientation_Id smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Menu_Style (
    Menu_Style_Id smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS SpartanChangePasswordAutorizationEstatus (
    Clave serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Attribute_Control_Type (
    ControlTypeId smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Attribute_Type (
    Attribute_Type_Id serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_BR_Action (
    ActionId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_BR_Actions_False_Detail (
    ActionsFalseDetailId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_BR_Actions_True_Detail (
    ActionsTrueDetailId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_BR_Action_Classification (
    ClassificationId smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_BR_Action_Configuration_Detail (
    ActionConfigurationId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_BR_Action_Param_Type (
    ParameterTypeId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_BR_Action_Result (
    ActionResultId smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_BR_Attribute_Restrictions_Detail (
    RestrictionId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_BR_Conditions_Detail (
    ConditionsDetailId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_BR_Condition_Operator (
    ConditionOperatorId smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_BR_Event_Restrictions_Detail (
    RestrictionId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_BR_History (
    Key_History serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_BR_Modifications_Log (
    ModificationId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_BR_Operation (
    OperationId smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_BR_Operation_Detail (
    OperationDetailId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_BR_Operation_Restrictions_Detail (
    RestrictionId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_BR_Operator_Type (
    OperatorTypeId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_BR_Peer_Review (
    Key_Peer_Review serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_BR_Presentation_Control_Type (
    PresentationControlTypeId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_BR_Process_Event (
    ProcessEventId smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_BR_Process_Event_Detail (
    ProcessEventDetailId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_BR_Rejection_Reason (
    Key_Rejection_Reason serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_BR_Scope (
    ScopeId smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_BR_Scope_Detail (
    ScopeDetailId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_BR_Status (
    StatusId smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_BR_Testing (
    Key_Testing serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_BR_Type_History (
    Key_Type_History serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Business_Rule (
    BusinessRuleId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_ChangePasswordAutorization (
    Clave serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Control_Type (
    Control_Type_Id serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Event_Type (
    Event_Type_Id smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Format (
    FormatId serial PRIMARY KEY,
    Object_Name text,
    Format_Html text
);

CREATE TABLE IF NOT EXISTS Spartan_Format_Configuration (
    Format serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Format_Field (
    FormatFieldId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Format_Permissions (
    PermissionId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Format_Permission_Type (
    PermissionTypeId smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Format_Related (
    Clave serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Format_Type (
    FormatTypeId smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Function (
    Function_Id smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Function_Characteristic (
    Function_Characteristic smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Function_Characteristic_Config (
    Function_Characteristic_Config_Id smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Function_Event (
    Function_Event_Id smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Function_Status (
    Function_Status_Id smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Function_Type (
    Function_Type_Id smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Function_Type_Status (
    Function_Type_Status_Id smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Language_Text (
    Language_Text_Id serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Layout_Status (
    Layout_Status_Id smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Metadata (
    AttributeId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Method_Clasification (
    Method_Classification_Id smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Method_Type (
    Method_Type_Id smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Method_Type_Function (
    Method_Type_Function_Id smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Method_Type_Status (
    Method_Type_Status_Id smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Module (
    Module_Id smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Module_Config (
    Module_Config_Id smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Module_Object (
    Module_Object_Id serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Module_Object_Characteristic (
    Module_Object_Characteristic_Id smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Module_Object_Method (
    Module_Object_Method_Id smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Module_Status (
    Module_Status_Id smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS SpartanObject (
    Object_Id serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Object (
    Object_Id serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Object_Characteristic (
    Object_Characteristc_Id smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Object_Config (
    Object_Config_Id smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Object_Method (
    Object_Method_Id serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Object_Method_Characteristic (
    Object_Method_Characteristic_Id serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Object_Method_Status (
    Object_Method_Status_Id smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Object_Path (
    Object_Path_Id serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Object_Status (
    Object_Status_Id smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Object_Type (
    Object_Type_Id smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Order_Type (
    Order_Type_Id smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Report (
    ReportId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Report_Advance_Filter (
    Clave serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Report_Fields_Detail (
    DesignDetailId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Report_Field_Type (
    FieldTypeId smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Report_Filter (
    ReportFilterId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Report_Format (
    FormatId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Report_Function (
    FunctionId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Report_Order_Type (
    OrderTypeId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Report_Permissions (
    ReportPermissionId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Report_Permission_Type (
    PermissionTypeId smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Report_Presentation_Type (
    PresentationTypeId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Report_Presentation_View (
    PresentationViewId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Report_Status (
    StatusId smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Session_Event_Type (
    Session_Event_Type_Id smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Session_Log (
    Session_Log_Id serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Settings (
    Clave text PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_System (
    System_Id smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_System_Language (
    System_Language_Id smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_System_Layout (
    System_Layout_Id serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Token_Type (
    Token_Type_Id smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Traduction_Concept_Type (
    IdConcept serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Traduction_Detail (
    IdTraductionDetail serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Traduction_Language (
    IdLanguage serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Traduction_Object (
    IdObject serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Traduction_Object_Type (
    IdType serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Traduction_Process (
    IdTraduction serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Traduction_Process_Data (
    Clave serial PRIMARY KEY,
    Object_Id integer,
    Process integer
);

CREATE TABLE IF NOT EXISTS Spartan_Traduction_Process_Workflow (
    Clave serial PRIMARY KEY,
    Object_Id integer,
    Process integer
);

CREATE TABLE IF NOT EXISTS Spartan_Transaction_Log (
    Transaction_Log_Id serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Transition_Event_Type (
    Transition_Event_Type_Id serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Transition_Log_Type (
    Transaction_Log_Type_Id smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_User_Alert (
    User__Alert_Id serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_User_Alert_Status (
    User_Alert_Status_Id smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_User_Alert_Type (
    User_Alert_Type_Id smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_User_Favorite_List (
    User_Favorite_List_Id serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_User_Favorite_Object (
    User_Favorite_Object_Id serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_User_Historical_Password (
    Clave serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_User_Role (
    User_Role_Id serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_User_Role_Status (
    User_Role_Status_Id serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_User_Rule_Module (
    User_Rule_Module_Id smallserial PRIMARY KEY,
    Spartan_User_Role integer
);

CREATE TABLE IF NOT EXISTS Spartan_User_Rule_Module_Object (
    User_Rule_Module_Object_Id serial PRIMARY KEY,
    Spartan_User_Role integer
);

CREATE TABLE IF NOT EXISTS Spartan_User_Rule_Object_Function (
    User_Rule_Object_Function_Id serial PRIMARY KEY,
    Spartan_User_Role integer
);

CREATE TABLE IF NOT EXISTS Spartan_User_Status (
    User_Status_Id serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_WorkFlow (
    WorkFlowId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_WorkFlow_Condition (
    ConditionId smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_WorkFlow_Conditions_by_State (
    Conditions_by_StateId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_WorkFlow_Condition_Operator (
    Condition_OperatorId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_WorkFlow_Information_by_State (
    Information_by_StateId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_WorkFlow_Matrix_of_States (
    Matrix_of_StatesId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_WorkFlow_Operator (
    OperatorId smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_WorkFlow_Phases (
    PhasesId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_WorkFlow_Phase_Status (
    StatusId smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_WorkFlow_Phase_Type (
    Phase_TypeId smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_WorkFlow_Roles_by_State (
    Roles_by_StateId serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_WorkFlow_Type_Flow_Control (
    Type_Flow_ControlId smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_WorkFlow_Type_Work_Distribution (
    Type_of_Work_DistributionId smallserial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Detalle_de_Ingredientes (
    Folio serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Detalle_de_Padecimientos (
    Folio serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Medicos (
    Folio serial PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS Spartan_Additional_Menu (
    Folio serial PRIMARY KEY,
    Id_User integer,
    Language_Id integer,
    Description text,
    URL text
);

CREATE TABLE IF NOT EXISTS Planes_Alimenticios (
    Folio serial PRIMARY KEY,
    Fecha_de_Registro timestamp,
    Hora_de_Registro text,
    Usuario_que_Registra integer,
    Fecha_inicio_del_Plan timestamp,
    Fecha_fin_del_Plan timestamp,
    Semana text,
    Paciente integer,
    Estatus integer
);
