<?xml version="1.0" encoding="utf-8"?>
<!-- Default stylesheet of FAQ Builder: turns a project's data file into one HTML page. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:output method="html" indent="yes" />

	<xsl:template match="/faq">
		<html>
			<head>
				<title><xsl:value-of select="documentTitle" /></title>
			</head>
			<body>
				<h1><xsl:value-of select="documentTitle" /></h1>
				<ul>
					<xsl:for-each select="category">
						<li><a href="#c{position()}"><xsl:value-of select="categoryTitle" /></a></li>
					</xsl:for-each>
				</ul>
				<xsl:for-each select="category">
					<h2 id="c{position()}"><xsl:value-of select="categoryTitle" /></h2>
					<xsl:for-each select="question">
						<h3>Q. <xsl:value-of select="questionTitle" /></h3>
						<p>A. <xsl:value-of select="answer" /></p>
						<xsl:if test="string(code)">
							<pre><xsl:value-of select="code" /></pre>
						</xsl:if>
					</xsl:for-each>
				</xsl:for-each>
				<hr />
				<p>Last update: <xsl:value-of select="lastUpdate" /></p>
			</body>
		</html>
	</xsl:template>
</xsl:stylesheet>
